// Small working replacement of BehaviorDesigner.Runtime (not the library's code): a behaviour
// tree component holding named shared variables; no tree is run.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public abstract object GetValue();
        public abstract void SetValue(object value);
    }

    public class SharedVariable<T> : SharedVariable
    {
        public T Value { get; set; }

        public override object GetValue()
        {
            return Value;
        }

        public override void SetValue(object value)
        {
            Value = (T)value;
        }
    }

    public class BehaviorTree : Behaviour
    {
        readonly Dictionary<string, SharedVariable> m_variables = new Dictionary<string, SharedVariable>();

        public SharedVariable GetVariable(string name)
        {
            m_variables.TryGetValue(name, out SharedVariable variable);
            return variable;
        }

        public void SetVariable(string name, SharedVariable item)
        {
            m_variables[name] = item;
        }

        /// <summary>Sets the named variable's value, adding the variable when the tree has none by that name.</summary>
        public void SetVariableValue(string name, object value)
        {
            if (!m_variables.TryGetValue(name, out SharedVariable variable))
            {
                variable = new SharedVariable<object>();
                m_variables[name] = variable;
            }
            variable.SetValue(value);
        }
    }
}
