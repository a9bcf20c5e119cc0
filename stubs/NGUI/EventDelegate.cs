// Stand-in for the UI kit's EventDelegate: calls a method by name on a target, with an optional argument (a GameObject or a value).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public object parameter;

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public EventDelegate(MonoBehaviour target, string methodName, GameObject parameter) : this(target, methodName)
    {
        this.parameter = parameter;
    }

    public void Execute()
    {
        if (!target) return;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            // Of overloads, the one taking the argument if there is one, else the one without.
            MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(x => x.Name == methodName).OrderBy(x => x.GetParameters().Length != (parameter != null ? 1 : 0)).FirstOrDefault();
            if (m == null) continue;
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new object[] { parameter } : null, null);
            return;
        }
        Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
    }

    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++) list[i].Execute();
    }
}
