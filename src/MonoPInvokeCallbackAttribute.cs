using System;


    /// Attribute for the AOT C# -> native code optimization. Should be applied to any static method signatures you wish to call from native code via function pointer callbacks.
    /// Without this directive, the AOT code would require marshalling support.
    /// AOT still doesn't support callbacks to instance methods. See IL2CPP docs at http://docs.unity3d.com/Manual/IL2CPP.html for more information.  


public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    /// <summary>
    /// The constructor keeps no state, so the attribute acts purely as a marker on the method.
    /// </summary>
    public MonoPInvokeCallbackAttribute(Type type)
    {

    }
}
