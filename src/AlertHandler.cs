/// <summary>
/// Contract for objects that can show an alert when given an optional string parameter.
/// </summary>
public interface AlertHandler {
    void F_ShowAlert(string Parameter = "");
}
