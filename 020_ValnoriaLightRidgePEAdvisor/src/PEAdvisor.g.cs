namespace Valnoria.LightRidge.PEAdvisor {

    public delegate void AsyncInvokeDelegate(System.Delegate del, object[] args);

    public delegate void CheckForSaveBeforRunDel();

    public delegate void ConfigData(Valnoria.LightRidge.BusinessObjects.BELLATORRunSet runset);

    public delegate void ExecuteMethodWithWaitDel(object sorceObject, string methodName, object[] arguments, MethodExecutionMode execMode);

    public delegate void ExportData(string fileName);

    public delegate void GiveFeedbackDel(string timeRemaining);

    public interface ILRRView {
        System.Windows.Forms.Panel Open(object id);
    }
}
