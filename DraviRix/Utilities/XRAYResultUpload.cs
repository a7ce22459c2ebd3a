namespace DraviRix.Utilities
{
    /// <summary>
    /// This class is used to hold the details of tests status upload into XRAY Jira
    /// </summary>
    public class XRAYResultUpload
    {
        /// <summary>
        /// Number of succeeded updates
        /// </summary>
        public int SuccessUpload { get; set; }
        /// <summary>
        /// Content of the update response/ack
        /// </summary>
        public string Acknowledgment { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>

        public XRAYResultUpload(int SuccessUpload, string Acknowledgment) {

            // Both values are stored as given. A negative count or a null acknowledgment is kept
            // unchanged.
            this.SuccessUpload = SuccessUpload;
            this.Acknowledgment = Acknowledgment;
        
        }




    }
}
