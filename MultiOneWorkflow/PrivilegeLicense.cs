/*
 * Puts ILicenseService on top of the native PrivilegesWin32 library, and most members simply
 * forward to one exported Cdecl function and return its result unchanged. The constructor
 * registers a managed callback with the library, and the finalizer unregisters that same delegate
 * instance. In between, each native notification is raised as the PrivilegeStatusChanged event.
 * Key-value details come back as a native list that ReadDetails copies into a Dictionary before
 * freeing it. Single strings are copied into managed memory and released the same way. Native
 * buffers go back through the library's own free exports rather than the runtime.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

internal class PrivilegeLicense : ILicenseService
{
    /// <summary>
    /// The delegate must match the library's Cdecl convention, otherwise the stack is left
    /// unbalanced each time native code calls back into OnPrivilegesChanged.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void PrivilegesChangedCallback(bool result);

    /// <summary>
    /// Holds the delegate handed to native code for the object's whole lifetime. A delegate used
    /// only as a temporary could be collected while the library still holds its function pointer.
    /// Unhooking also needs this exact instance.
    /// </summary>
    private readonly PrivilegeLicense.PrivilegesChangedCallback _eventHandler;

    [DllImport("PrivilegesWin32.dll", EntryPoint = "CreateCliLicense", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateCliLicense(string guid);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "CreateWorkflowLicense", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateWorkflowLicense();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "CreateEngineeringLicense", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateEngineeringLicense(string guid);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "CreateDevelopmentLicense", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateDevelopmentLicense(string guid);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "DisposeLicense", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DisposeLicense();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "DebugAddOperationOnFeatureWin32", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DebugAddOperationOnFeatureWin32(an operation, ao feature);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "DebugAddOperationOnPluginWin32", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DebugAddOperationOnPluginWin32(ap operation, aq plugin);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "DebugActivateWin32", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DebugActivateWin32();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "HookToPrivilegesChangedEventWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void HookToPrivilegesChangedEvent(PrivilegeLicense.PrivilegesChangedCallback func);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "UnHookToPrivilegesChangedEventWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void UnhookFromPrivilegesChangedEvent(PrivilegeLicense.PrivilegesChangedCallback func);
    /// <summary>
    /// The I1 return marshalling reads the native result as a single byte. Default bool marshalling
    /// reads four bytes, where leftover high bytes could turn a false result into true.
    /// </summary>
    [DllImport("PrivilegesWin32.dll", EntryPoint = "GetIsActivatedWin32", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool GetIsActivated();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "GetIsDeactivatedByUserWin32", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool GetIsDeactivatedByUser();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "SetIsDeactivatedByUserWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void SetIsDeactivatedByUser(bool value);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "SetDisplayableLicenseDetailsFeaturesToSkipWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void SetDisplayableFeaturesToSkip(ao[] features, int numberOfFeaturesToSkip);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "SetDisplayableLicenseDetailsPluginsToSkipWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void SetDisplayablePluginsToSkip(aq[] plugins, int numberOfPluginsToSkip);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "ForceUpdateWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void ForceUpdate();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "DeActivateWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool DeActivate();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "UpdateProxySettings32", CallingConvention = CallingConvention.Cdecl)]
    private static extern ar UpdateProxySettings32(string address);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "GetIsLicenseGenuineWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern ActivationStatus GetIsLicenseGenuine(bool forceCheck);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "OperationAllowedOnFeatureWin32", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool OperationAllowedOnFeature(ao feature, an operation);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "OperationAllowedOnPluginWin32", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool OperationAllowedOnPlugin(aq plugin, ap operation);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "ShowAllowedOnFeatureWin32", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool ShowAllowedOnFeature(ao feature);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "ShowAllowedOnPluginWin32", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool ShowAllowedOnPlugin(aq plugin);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "GetDisplayablePrivilegesWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayablePrivileges();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "GetDisplayablePluginPrivilegesWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayablePluginPrivileges();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "GetDisplayableLicenseDetailsWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayableLicenseDetails();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "GetDisplayableBackdoorCodeWin32", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayableBackdoorCode();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "GetDisplayablePluginBackdoorCodeWin32", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayablePluginBackdoorCode();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "GetOrderNumberWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetOrderNumber();
    [DllImport("PrivilegesWin32.dll", EntryPoint = "FreeDisplayableDetailsWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void FreeDisplayableDetails(IntPtr properties);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "FreeDisplayableBackdoorCodeWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void FreeDisplayableBackdoorCode(IntPtr backdoorCode);
    [DllImport("PrivilegesWin32.dll", EntryPoint = "FreeOrderNumberWin32", CallingConvention = CallingConvention.Cdecl)]
    private static extern void FreeOrderNumber(IntPtr orderNumber);

    internal PrivilegeLicense()
    {
        _eventHandler = new PrivilegeLicense.PrivilegesChangedCallback(OnPrivilegesChanged);
        // Hooking here means notifications can arrive as soon as the object exists, before any
        // handler is attached; OnPrivilegesChanged simply drops those.
        HookToPrivilegesChangedEvent(_eventHandler);
    }

    /// <summary>
    /// Runs only at finalization and stops the library from calling into this object once it is
    /// being collected.
    /// </summary>
    ~PrivilegeLicense()
    {
        UnhookFromPrivilegesChangedEvent(_eventHandler);
    }

    public event EventHandler<PrivilegesChangedEventArgs> PrivilegeStatusChanged;

    public bool IsActivated2
    {
        get
        {
            return GetIsActivated();
        }
    }

    /// <summary>
    /// Plain stored flag; nothing in this class sets or reads it.
    /// </summary>
    public bool IsInitialized { get; set; }

    public bool IsDeactivatedByUser
    {
        get { return GetIsDeactivatedByUser(); }
        set
        {
            SetIsDeactivatedByUser(value);
        }
    }

    public void SetFeaturesToSkip(List<ao> featuresToSkip)
    {
        // ToArray gives the native call one contiguous buffer, with its length passed alongside.
        // An empty list sends a zero-length array and a count of 0. A null list throws here,
        // before any native call is made.
        ao[] featuresToSkipArray = featuresToSkip.ToArray();
        SetDisplayableFeaturesToSkip(featuresToSkipArray, featuresToSkip.Count);
    }

    public void SetPluginsToSkip(List<aq> pluginsToSkip)
    {
        // Same marshalling as SetFeaturesToSkip, applied to plugins.
        aq[] pluginsToSkipArray = pluginsToSkip.ToArray();
        SetDisplayablePluginsToSkip(pluginsToSkipArray, pluginsToSkip.Count);
    }

    public void Refresh()
    {
        ForceUpdate();
    }

    public bool Validate()
    {
        // Calls the library's deactivate export and returns its bool result, with no further
        // checks in managed code.
        return DeActivate();
    }

    public ar UpdateProxySettings(string address)
    {
        return UpdateProxySettings32(address);
    }

    public ActivationStatus CheckActivationStatus(bool forceCheck)
    {
        return GetIsLicenseGenuine(forceCheck);
    }

    public bool ExecuteFeatureOperation(ao feature, an operation)
    {
        return OperationAllowedOnFeature(feature, operation);
    }

    public bool IsPluginOperationAllowed(aq plugin, ap operation)
    {
        return OperationAllowedOnPlugin(plugin, operation);
    }

    public bool IsFeatureShowAllowed(ao feature)
    {
        return ShowAllowedOnFeature(feature);
    }

    /// <summary>
    /// Answers from the plugin show-permission export, the same kind of check that
    /// IsFeatureShowAllowed makes for features.
    /// </summary>
    public bool IsPluginInstalled(aq plugin)
    {
        return ShowAllowedOnPlugin(plugin);
    }

    /// <summary>
    /// Each of the three dictionary getters passes a freshly allocated native list to ReadDetails,
    /// which also frees it.
    /// </summary>
    public Dictionary<string, string> GetFlagValues()
    {
        IntPtr pointer = GetDisplayablePrivileges();
        return ReadDetails(pointer);
    }

    public Dictionary<string, string> GetPluginFlagValues()
    {
        IntPtr pointer = GetDisplayablePluginPrivileges();
        return ReadDetails(pointer);
    }

    public Dictionary<string, string> GetExtraValues()
    {
        IntPtr pointer = GetDisplayableLicenseDetails();
        return ReadDetails(pointer);
    }

    public string GetVersionString()
    {
        IntPtr ptr = GetDisplayableBackdoorCode();
        string str = null;

        // PtrToStringAnsi copies the bytes into a managed string, so the native buffer can be
        // freed right afterwards. A null pointer yields a null string.
        str = Marshal.PtrToStringAnsi(ptr);
        // Freed before the null check, so the buffer is released whether or not the read produced
        // text.
        FreeDisplayableBackdoorCode(ptr);

        if (str == null)
        {
            throw new ContextMarshalException(StringDecoder.jg(27422));
        }

        return str;
    }

    public string GetHardwareId()
    {
        IntPtr ptr = GetDisplayablePluginBackdoorCode();
        string str = null;

        str = Marshal.PtrToStringAnsi(ptr);
        // Released with the same free export that GetVersionString uses.
        FreeDisplayableBackdoorCode(ptr);

        if (str == null)
        {
            throw new ContextMarshalException(StringDecoder.jg(27506));
        }

        return str;
    }

    public string GetErrorMessage()
    {
        // Reads the order-number string, then copies it and frees it with its own export before
        // the null check.
        IntPtr ptr = GetOrderNumber();
        string str = null;

        str = Marshal.PtrToStringAnsi(ptr);
        FreeOrderNumber(ptr);

        if (str == null)
        {
            throw new ContextMarshalException(StringDecoder.jg(27469));
        }

        return str;
    }

    /// <summary>
    /// Copies a native ActivationDetailList into a new dictionary. The header gives the record
    /// count and the address of a packed array of ax records. Each record is read in turn by
    /// stepping the pointer by the marshalled record size. The header block is freed on success and
    /// on either null read, so the caller must not touch the pointer afterwards.
    /// </summary>
    private Dictionary<string, string> ReadDetails(IntPtr pointer)
    {
        int count;
        Dictionary<string, string> dictionary;
        IntPtr listPointer;
        int counter;

        // Marshals the list header into a managed ActivationDetailList so its count and record
        // address can be read.
        object obj = Marshal.PtrToStructure(pointer, typeof(ActivationDetailList));
        if (obj == null)
        {
            // Released before throwing, so a failed header read does not keep the native list
            // allocated.
            FreeDisplayableDetails(pointer);
            throw new ContextMarshalException(StringDecoder.jg(27304));
        }

        ActivationDetailList properties = (ActivationDetailList)obj;
        count = properties.NumberOfDetails;
        dictionary = new Dictionary<string, string>();
        listPointer = properties.Details;
        counter = BitOps.jj(0);

        while (counter < count)
        {
            object pairObject = Marshal.PtrToStructure(listPointer, typeof(ax));
            if (pairObject == null)
            {
                FreeDisplayableDetails(pointer);
                // Freed and thrown as a whole; any pairs already copied are discarded with the
                // partial dictionary.
                throw new ContextMarshalException(StringDecoder.jg(27385));
            }

            ax pair = (ax)pairObject;
            // Add throws on a repeated or null Name, so the native list must hold distinct,
            // non-null names.
            dictionary.Add(pair.Name, pair.Details);
            // ToInt64 keeps the address arithmetic correct in both 32-bit and 64-bit processes.
            // For example, with a 16-byte record the third pair is read 32 bytes past Details.
            listPointer = (IntPtr)(listPointer.ToInt64() + Marshal.SizeOf(typeof(ax)));
            counter += BitOps.jj(1);
        }

        // Released only after every pair has been copied into managed strings, since the records'
        // text lives in this native block.
        FreeDisplayableDetails(pointer);

        return dictionary;
    }

    private void OnPrivilegesChanged(bool result)
    {
        // Copying the event into a local first means a subscriber removed between the null check
        // and the call cannot cause a null invocation.
        EventHandler<PrivilegesChangedEventArgs> handler = PrivilegeStatusChanged;
        if (handler == null)
        {
            return;
        }

        // The bool from the library is passed on unchanged as PrivilegesChangedEventArgs.Result.
        handler(this, new PrivilegesChangedEventArgs(result));
    }
}
