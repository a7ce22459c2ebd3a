namespace DraviRix.Utilities
{
    /// <summary>
    /// This class holds a summary with the details of an XRAY test execution 
    /// </summary>

    public class XRAYBuildSummary
    {
        /// <summary>
        /// Test execution name (build name)
        /// </summary>

        public string buildName { get; set; }
        
        /// <summary>
        /// Number of passed test cases of the specified test execution
        /// </summary>

        public int nrPassed {get;set;}
     
        /// <summary>
        /// Number of failed test cases of the specified test execution
        /// </summary>
        
        public int nrFailed {get;set;}

        /// <summary>
        /// Number of blocked test cases of the specified test execution
        /// </summary>

        public int nrBlocked {get;set;}

        /// <summary>
        /// Number of skipped test cases of the specified test execution       
        /// </summary>

        public int nrSkipped {get;set;}
 

        /// <summary>
        /// Number of passed with warnings test cases of the specified test execution
        /// </summary>

        public int nrPassedWithWarnings { get; set; }
        /// <summary>
        /// Number of not run (todo) test cases of the specified test execution
        /// </summary>

        public int nrNotRun { get; set; }
        /// <summary>
        /// Total number of of the specified test execution
        /// </summary>

        public int nrTotal { get; set; }

        /// <summary>
        /// Counts are stored as given. Nothing checks that they are non-negative or that they add
        /// up to nrTotal.
        /// </summary>
        public XRAYBuildSummary(string buildName, int nrPassed, int nrFailed, int nrBlocked, int nrSkipped, int nrPassedWithWarnings, int nrNotRun, int nrTotal) 
        {
            this.buildName = buildName;
            this.nrPassed = nrPassed;
            this.nrFailed = nrFailed;
            this.nrBlocked = nrBlocked;
            this.nrSkipped = nrSkipped;
            this.nrPassedWithWarnings = nrPassedWithWarnings;
            this.nrNotRun = nrNotRun;
            this.nrTotal = nrTotal;
        }

       /// <summary>
       /// Placeholder instance: the name is "NOT FOUND" and every count is zero. Readers of a
       /// default summary get a non-null name and all-zero totals.
       /// </summary>
       public XRAYBuildSummary()
       {
            buildName = "NOT FOUND";
            nrPassed = 0;
            nrFailed = 0;
            nrBlocked = 0;
            nrSkipped = 0;
            nrPassedWithWarnings = 0;
            nrNotRun = 0;
            nrTotal = 0;
            }

    }


}
