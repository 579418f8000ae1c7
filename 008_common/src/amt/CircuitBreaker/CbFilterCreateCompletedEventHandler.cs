namespace common.amt.CircuitBreaker
{
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "2.0.50727.42")]
    public delegate void CbFilterCreateCompletedEventHandler(object sender, CbFilterCreateCompletedEventArgs e);
}
