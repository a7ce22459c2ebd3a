/*
 * Declares the callback delegates for firmware download and a service interface exposing the
 * download and read-only application and hardware details.
 */
namespace DraviRix.DaliBuster2
{
    
    public delegate void OnDownloadInfo(string info);
    public delegate void OnDownload1SecDelay();
	/// <summary>
	/// IService interface
	/// </summary>
	public interface IService
	{
        /// <summary>
        /// Takes two callbacks: one receives info text, the other is for a one-second delay.
        /// </summary>
        bool DownloadFirmware(string filename, OnDownloadInfo info, OnDownload1SecDelay delay);

        string AppInfo { get; }
        string AppName { get; }
        string AppVersion { get; }
        string AppBuildDate { get; }
        bool AppLocallyModified { get; }
		bool AppDebug { get; }
		bool AppDb2Lite { get; }
        int AppHardwareRevision { get; }
	}
}
