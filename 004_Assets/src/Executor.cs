using System.Collections.Generic;

// runs Executions one after another; each step calls ExecuteNext (itself or from its completion delegate)
public class Executor
{
	List<Execution> m_list_Execution = new List<Execution>();
	int m_Current = -1;

	public void Add(Execution arg_Execution)
	{
		m_list_Execution.Add(arg_Execution);
	}

	// back to the first step; the steps stay
	public void Reset()
	{
		m_Current = -1;
	}

	public void ExecuteNext()
	{
		// past the last step this does nothing, so the final step may still call ExecuteNext
		// without harm
		if (m_Current + 1 >= m_list_Execution.Count)
			return;
		m_Current++;
		m_list_Execution[m_Current].Execute();
	}

	public void ExecuteCurrent()
	{
		if (m_Current >= 0 && m_Current < m_list_Execution.Count)
			m_list_Execution[m_Current].Execute();
	}
}
