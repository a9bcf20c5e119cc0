// Stand-in for the UI kit's EventDelegate: calls a method by name on a target, with an optional GameObject argument.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public GameObject parameter;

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
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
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
