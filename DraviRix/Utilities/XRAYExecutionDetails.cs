using System.Collections.Generic;

namespace DraviRix.Utilities
{
    /// <summary>
    /// This class holds details of an XRAY test execution
    /// </summary>

    public class XRAYExecutionDetails
    {

        /// <summary>
        /// Name (summary) of the test case
        /// </summary>
        public string TestCaseName { get; set; }

        /// <summary>
        /// Result of the test case execution
        /// </summary>
       public string Result { get; set; }

        /// <summary>
        /// Test output/notes
        /// </summary>
        public string TestOutputNotes { get; set; }
        /// <summary>
        /// Pre-condition of the test case
        /// </summary>
        public string PreCondition {get;set;}
        /// <summary>
        /// Post-condition of the test case
        /// </summary>
        public string PostCondition { get; set; }
        /// <summary>
        /// Test case description
        /// </summary>   
        public string TestDescription { get; set; }
        /// <summary>
        /// Summary of the test case
        /// </summary>
       public string Summary { get; set; }
        /// <summary>
        /// List of requirements part of this test execution
        /// </summary>
        public string[] RelatedRequirements {get;set; }
        /// <summary>
        /// List of defects/issues/tickets found in this test execution
        /// </summary>
        public string [] RelatedTickets {get;set; } 


        /// <summary>
        /// TestDescription comes before PostCondition here, unlike the property order. Positional
        /// callers must follow this parameter order, or the two strings get swapped silently.
        /// </summary>
        public XRAYExecutionDetails(string TestCaseName, string Result, string TestOutputNotes, string PreCondition, string TestDescription, string PostCondition, string Summary, string[] RelatedRequirements, string[] RelatedTickets) {

            this.TestCaseName = TestCaseName;
            this.Result = Result;
            this.TestOutputNotes = TestOutputNotes;
            this.PreCondition = PreCondition;
            this.TestDescription = TestDescription;
            this.PostCondition = PostCondition;
            this.Summary = Summary;
            // The arrays are kept by reference. A caller changing its array later also changes
            // this object's lists, and null is stored as is.
            this.RelatedRequirements = RelatedRequirements;
            this.RelatedTickets = RelatedTickets;
        
        
        
        }

    }
}
