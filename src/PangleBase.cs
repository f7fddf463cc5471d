/// <summary>
/// Holds an SDK version constant and the delegate shapes for SDK initialization and its
/// success-and-message callback.
/// </summary>
public abstract class PangleBase {
    public const string PangleSdkVersion = "4.0.1.1";

    protected PangleBase() {
    }

    public delegate void InitializeSDK(PangleInitializeCallBack callback);

    public delegate void PangleInitializeCallBack(bool success, string message);
}
