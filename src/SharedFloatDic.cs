using System.Collections.Generic;
using BehaviorDesigner.Runtime;

/// <summary>
/// A shared variable holding floats by name, such as skill cool-down times.
/// </summary>
public class SharedFloatDic : SharedVariable<Dictionary<string, float>>
{
    public SharedFloatDic()
    {
        Value = new Dictionary<string, float>();
    }
}
