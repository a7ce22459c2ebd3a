/*
 * Wraps the native PrivilegesWin32 library so the workflow GUI can query and change licensing
 * state. Each managed member forwards to a Cdecl export. Getters that return native memory copy it
 * into managed strings or a dictionary, then pass the pointer back to the matching native free
 * function. Constructing the manager registers a callback with the native side, which surfaces as
 * PrivilegeChangedEvent, and the finalizer unregisters the same delegate. The Create*License,
 * DisposeLicense and Debug* exports are public statics that this class never calls, so callers
 * handle license creation and teardown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PrivilegesWrapper;

/// <summary>
/// Derives from LicenseBase and supplies native-backed overrides for IsActivated and
/// IsOperationAllowedOnFeature.
/// </summary>
internal class LicenseManager : LicenseBase
{
    /// <summary>
    /// Unhooks with the same delegate instance the constructor hooked, so the native side can match
    /// and drop the callback it holds.
    /// </summary>
    ~LicenseManager()
    {
        UnHookToPrivilegesChangedEventWin32(_eventHandler);
    }

    #region - Events -

    /// <summary>
    /// Raised from OnPrivilegesChanged whenever the native library reports a privilege change; the
    /// bool it carries comes straight from native code.
    /// </summary>
    public event EventHandler<ResultEventArgs> PrivilegeChangedEvent;
    /// <summary>
    /// Keeps a managed reference to the callback delegate for the object's lifetime. Native code
    /// holds only a function pointer, so without this field the garbage collector could reclaim the
    /// delegate while the library may still call it.
    /// </summary>
    private readonly PrivilegesChangedCallback _eventHandler;

    #endregion

    #region - C++ functions -

    // Creation

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateCliLicense(String guid);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateWorkflowLicense();

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateEngineeringLicense(String guid);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void CreateDevelopmentLicense(String guid);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DisposeLicense();

    // Debugging

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DebugAddOperationOnFeatureWin32(FeatureOperation operation, Feature feature);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DebugAddOperationOnPluginWin32(PluginOperation operation, Plugin plugin);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    public static extern void DebugActivateWin32();

    // Event

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void PrivilegesChangedCallback(bool result);

    /// <summary>
    /// Hook and unhook receive the delegate marshaled as a Cdecl function pointer, matching the
    /// attribute on PrivilegesChangedCallback.
    /// </summary>
    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void HookToPrivilegesChangedEventWin32(PrivilegesChangedCallback func);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void UnHookToPrivilegesChangedEventWin32(PrivilegesChangedCallback func);

    // Public properties

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool GetIsActivatedWin32();

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool GetIsDeactivatedByUserWin32();

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void SetIsDeactivatedByUserWin32(bool value);

    /// <summary>
    /// The count is passed alongside the array because the native side receives the array only as a
    /// pointer with no length.
    /// </summary>
    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void SetDisplayableLicenseDetailsFeaturesToSkipWin32(Feature[] features, int numberOfFeaturesToSkip);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void SetDisplayableLicenseDetailsPluginsToSkipWin32(Plugin[] plugins, int numberOfPluginsToSkip);

    // Functions

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void ForceUpdateWin32();

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern bool DeActivateWin32();

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern ProxyResult UpdateProxySettings32(string address);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern GenuineCheckResult GetIsLicenseGenuineWin32(bool forceCheck);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool OperationAllowedOnFeatureWin32(Feature feature, FeatureOperation operation);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool OperationAllowedOnPluginWin32(Plugin plugin, PluginOperation operation);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool ShowAllowedOnFeatureWin32(Feature feature);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    private static extern bool ShowAllowedOnPluginWin32(Plugin plugin);

    // Getters

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayablePrivilegesWin32();

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayablePluginPrivilegesWin32();

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetDisplayableLicenseDetailsWin32();

    /// <summary>
    /// CharSet.Ansi here matches the Marshal.PtrToStringAnsi calls that read the returned pointers.
    /// </summary>
    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    private static extern IntPtr GetDisplayableBackdoorCodeWin32();

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    private static extern IntPtr GetDisplayablePluginBackdoorCodeWin32();

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern IntPtr GetOrderNumberWin32();

    // Cleanup

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void FreeDisplayableDetailsWin32(IntPtr properties);

    /// <summary>
    /// Also releases the buffer returned for the plugin backdoor code.
    /// </summary>
    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void FreeDisplayableBackdoorCodeWin32(IntPtr backdoorCode);

    [DllImport("PrivilegesWin32.dll", CallingConvention = CallingConvention.Cdecl)]
    private static extern void FreeOrderNumberWin32(IntPtr orderNumber);

    #endregion

    #region - CLR functions -

    internal LicenseManager()
    {
        // Stores the method group in the field before hooking, so the delegate handed to native
        // code is the one the field keeps alive.
        _eventHandler = OnPrivilegesChanged;
        HookToPrivilegesChangedEventWin32(_eventHandler);
    }

    #endregion

    #region - Public Properties -

    /// <summary>
    /// Asks native code on every read; no value is cached.
    /// </summary>
    public override bool IsActivated => GetIsActivatedWin32();

    public bool IsDeactivatedByUser
    {
        get => GetIsDeactivatedByUserWin32();
        set => SetIsDeactivatedByUserWin32(value);
    }

    /// <summary>
    /// An empty list sends a zero-length array and a count of 0; a null list throws at ToArray
    /// before any native call.
    /// </summary>
    public void SetFeaturesToSkip(List<Feature> featuresToSkip)
    {
        Feature[] features = featuresToSkip.ToArray();
        SetDisplayableLicenseDetailsFeaturesToSkipWin32(features, featuresToSkip.Count);
    }

    public void SetPluginsToSkip(List<Plugin> pluginsToSkip)
    {
        Plugin[] plugins = pluginsToSkip.ToArray();
        SetDisplayableLicenseDetailsPluginsToSkipWin32(plugins, pluginsToSkip.Count);
    }

    public void ForceUpdate()
    {
        ForceUpdateWin32();
    }

    public bool Deactivate()
    {
        return DeActivateWin32();
    }

    public ProxyResult UpdateProxySettings(string address)
    {
        return UpdateProxySettings32(address);
    }

    public GenuineCheckResult CheckLicenseGenuine(bool forceCheck)
    {
        return GetIsLicenseGenuineWin32(forceCheck);
    }

    public override bool IsOperationAllowedOnFeature(Feature feature, FeatureOperation operation)
    {
        return OperationAllowedOnFeatureWin32(feature, operation);
    }

    public bool IsOperationAllowedOnPlugin(Plugin plugin, PluginOperation operation)
    {
        return OperationAllowedOnPluginWin32(plugin, operation);
    }

    public bool IsShowAllowedOnFeature(Feature feature)
    {
        return ShowAllowedOnFeatureWin32(feature);
    }

    public bool IsShowAllowedOnPlugin(Plugin plugin)
    {
        return ShowAllowedOnPluginWin32(plugin);
    }

    /// <summary>
    /// Like the other two dictionary getters, returns a fresh dictionary built by GetDictionary, so
    /// each call allocates and releases native memory.
    /// </summary>
    public Dictionary<string, string> GetDisplayablePrivileges()
    {
        var pointer = GetDisplayablePrivilegesWin32();

        return GetDictionary(pointer);
    }

    public Dictionary<string, string> GetDisplayablePluginPrivileges()
    {
        var pointer = GetDisplayablePluginPrivilegesWin32();

        return GetDictionary(pointer);
    }

    public Dictionary<string, string> GetDisplayableLicenseDetails()
    {
        var pointer = GetDisplayableLicenseDetailsWin32();

        return GetDictionary(pointer);
    }

    /// <summary>
    /// The ANSI text is copied into a managed string before the native buffer is freed, so the
    /// returned value stays valid afterwards. A zero pointer makes PtrToStringAnsi return null,
    /// which becomes a ContextMarshalException, thrown only after the free call.
    /// </summary>
    public string GetDisplayableBackdoorCode()
    {
        string ptToStr;
        var pointer = GetDisplayableBackdoorCodeWin32();
        ptToStr = Marshal.PtrToStringAnsi(pointer);
        FreeDisplayableBackdoorCodeWin32(pointer);

        if (ptToStr == null)
        {
            throw new ContextMarshalException("Could not marshal backdoor code");
        }

        return ptToStr;
    }

    public string GetDisplayablePluginBackdoorCode()
    {
        string ptToStr;
        var pointer = GetDisplayablePluginBackdoorCodeWin32();
        ptToStr = Marshal.PtrToStringAnsi(pointer);
        // Freed with the same function as the feature backdoor code.
        FreeDisplayableBackdoorCodeWin32(pointer);

        if (ptToStr == null)
        {
            throw new ContextMarshalException("Could not marshal backdoor code");
        }

        return ptToStr;
    }

    /// <summary>
    /// Same copy-then-free order as the backdoor getters, but releases through
    /// FreeOrderNumberWin32.
    /// </summary>
    public string GetOrderNumber()
    {
        string ptToStr;
        var pointer = GetOrderNumberWin32();
        ptToStr = Marshal.PtrToStringAnsi(pointer);
        FreeOrderNumberWin32(pointer);

        if (ptToStr == null)
        {
            throw new ContextMarshalException("Could not marshall order number");
        }

        return ptToStr;
    }

    #endregion

    #region - Private Methods -

    /// <summary>
    /// Reads a DetailsHeader at pointer, walks its NumberOfDetails contiguous DetailEntry structs
    /// starting at Details, and copies each Name/Details pair into a new dictionary. The whole
    /// block is released through FreeDisplayableDetailsWin32 once, both on success and on either
    /// marshaling failure.
    /// </summary>
    private Dictionary<string, string> GetDictionary(IntPtr pointer)
    {
        // A zero pointer makes this overload of PtrToStructure return null, which the check below
        // handles.
        var properties = Marshal.PtrToStructure(pointer, typeof(DetailsHeader));

        if (properties == null)
        {
            FreeDisplayableDetailsWin32(pointer);
            throw new ContextMarshalException( "Could not marshal properties array struct");
        }

        DetailsHeader propertiesArray = (DetailsHeader) properties;

        var ptr = propertiesArray.Details;
        // A count of 0 skips the loop, so an empty dictionary is returned after the free call.
        int count = propertiesArray.NumberOfDetails;
        int tempCount = 0;

        Dictionary<string, string> l = new Dictionary<string, string>();

        while (tempCount < count)
        {
            var currentProperty = Marshal.PtrToStructure(ptr, typeof(DetailEntry));

            if (currentProperty == null)
            {
                FreeDisplayableDetailsWin32(pointer);
                throw new ContextMarshalException("Could not marshal property struct"); 
            }

            DetailEntry currentPropertyStruct = (DetailEntry) currentProperty;

            // Steps by the managed size of DetailEntry. For example, with NumberOfDetails = 3,
            // entries are read at Details, Details + SizeOf(DetailEntry) and Details + 2 ×
            // SizeOf(DetailEntry), so the native array must use the same layout.
            ptr = IntPtr.Add(ptr, Marshal.SizeOf(typeof(DetailEntry)));
            tempCount++;
            // Add throws on a repeated or null Name, so entry names must be unique and non-null.
            l.Add(currentPropertyStruct.Name, currentPropertyStruct.Details);
        }

        // Freed only after the loop, because each entry's strings have already been copied into
        // managed strings by PtrToStructure.
        FreeDisplayableDetailsWin32(pointer);

        return l;
    }

    /// <summary>
    /// Invoked by native code through the hooked delegate, on whichever thread the library uses for
    /// the callback.
    /// </summary>
    private void OnPrivilegesChanged(bool result)
    {
        // Copies the event to a local so an unsubscribe between the null check and the call cannot
        // leave a null delegate.
        var handler = PrivilegeChangedEvent;
        handler?.Invoke(this, new ResultEventArgs(result));
    }

    #endregion
}
