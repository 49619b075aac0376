using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine state is global (one scene, one clock): no test runs in parallel with another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new process would: an empty scene, and the game's and the stand-ins' static fields
// back to their first values (collections new and empty, events and lazy instances null).
public abstract class Scene
{
    static Dictionary<FieldInfo, object> first;

    protected Scene()
    {
        Engine.Reset();
        IEnumerable<FieldInfo> fields = typeof(Constants).Assembly.GetTypes().Concat(typeof(LeanTween).Assembly.GetTypes())
            .Where(t => !t.ContainsGenericParameters && t.Namespace != "UnityEngine")
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (first == null) first = fields.Where(f => f.FieldType.IsValueType || f.FieldType == typeof(string)).ToDictionary(f => f, f => f.GetValue(null));
        foreach (FieldInfo f in fields)
        {
            if (first.ContainsKey(f)) f.SetValue(null, first[f]);
            else if (typeof(ICollection).IsAssignableFrom(f.FieldType)) f.SetValue(null, Activator.CreateInstance(f.FieldType));
            else if (f.DeclaringType.Attributes.HasFlag(TypeAttributes.BeforeFieldInit)) f.SetValue(null, null);
        }
    }

    // What the game wrote to the log while the action ran.
    protected static string log(Action a)
    {
        StringWriter w = new StringWriter();
        TextWriter o = Console.Out;
        Console.SetOut(w);
        try { a(); } finally { Console.SetOut(o); }
        return w.ToString();
    }
}
