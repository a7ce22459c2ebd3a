namespace PrivilegesWrapper
{
    // The licence library's features and plugins and the operations on them, passed to
    // PrivilegesWin32 by value. The library defines their members; no caller names one.

    public enum Feature { }

    public enum FeatureOperation { }

    public enum Plugin { }

    public enum PluginOperation { }

    /// <summary>
    /// What the licence library made of new proxy settings; no caller reads it.
    /// </summary>
    public enum ProxyResult { }
}
