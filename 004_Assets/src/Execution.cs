// one step of an Executor: a function that is handed the step's completion delegate
public class Execution
{
	public delegate void Delegate(bool arg_Result, params object[] arg_Arguments);
	public delegate void Function(Delegate arg_OnComplete);

	public Function m_Function;
	public Delegate m_OnComplete;

	public Execution(Function arg_Function, Delegate arg_OnComplete = null)
	{
		m_Function = arg_Function;
		m_OnComplete = arg_OnComplete;
	}

	public void Execute()
	{
		// A step without a completion delegate gets an empty one, so m_Function can always call
		// its argument.
		m_Function(m_OnComplete ?? delegate(bool arg_Result, object[] arg_Arguments) { });
	}
}
