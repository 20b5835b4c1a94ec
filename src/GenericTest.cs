using UnityEngine;

//ability to use basic types list<int>
public class GenericTest<T>
{
	/// <summary>
	/// Concatenation calls ToString on the value, so value types such as int are boxed before
	/// logging.
	/// </summary>
	public void TestLog(T test)
	{
		Debug.Log (test + " ");
	}

}
