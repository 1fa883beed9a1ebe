namespace NetManager
{
    /// <summary>
    /// Receives a server reply's text, or "&lt;root&gt;&lt;/root&gt;" when the post failed.
    /// </summary>
    public delegate void RequestCallbackStringTable(string xml);
}

/// <summary>
/// Called when a resource pack has loaded, with its name.
/// </summary>
public delegate void DelLoadComplete(string abName);

/// <summary>
/// Called when the phone has sent the mail.
/// </summary>
public delegate void SendEmailJarHandle();
