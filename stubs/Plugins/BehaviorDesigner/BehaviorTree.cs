// Stand-in for Behavior Designer: BehaviorTree holds the variables the game sets; no tree runs.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : MonoBehaviour
    {
        readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public void SetVariableValue(string name, object value)
        {
            variables[name] = value;
        }

        public object GetVariable(string name)
        {
            object value;
            variables.TryGetValue(name, out value);
            return value;
        }
    }
}
