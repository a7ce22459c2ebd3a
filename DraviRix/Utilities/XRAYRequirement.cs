using System.Linq;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using DraviRix.Generic;
using System.Net.Http.Headers;

namespace DraviRix.Utilities
{
    /// <summary>
    /// This class holds requirement details (requirement can be in XRAY/Jira or Doors)
    /// </summary>
    public class XRAYRequirement
    {

        /// <summary>
        /// Name of the requirement
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Folder that holds the requirement in Doors
        /// </summary>
        public string FolderName { get; set; }
        /// <summary>
        /// Indicates if this is a requirement from the ssl folder
        /// </summary>
        public bool IsSSLReq { get; set; }
        /// <summary>
        /// Indicates if this is a requirement from the dali folder
        /// </summary>
        public bool IsDaliReq { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>

        public XRAYRequirement(string Name, string FolderName, bool IsSSLReq, bool IsDaliReq)
        {
            // IsSSLReq and IsDaliReq are set independently. Nothing stops both from being true, or
            // both false.
            this.Name = Name;
            this.FolderName = FolderName;
            this.IsSSLReq = IsSSLReq;
            this.IsDaliReq = IsDaliReq;


        }
       
       
    }




}
