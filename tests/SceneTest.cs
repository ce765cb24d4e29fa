/*
 * Base for the scene tests. The constructor sends console output into a writer so that tests can
 * search what the scripts print. Because that redirect is global, parallel test runs are turned
 * off.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene and drives it with its commands; what the scripts print is kept.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
    }

    protected static void Start(params string[] args)
    {
        Host.Start(args);
    }

    protected static void Do(params string[] commands)
    {
        // Each command is sent in order, and a reply that contains "no object" fails the test
        // right away.
        foreach (string command in commands)
            Assert.DoesNotContain("no object", Host.Command(command));
    }

    protected static GameObject Find(string name)
    {
        return Engine.Find(name);
    }

    protected static T Get<T>(string name) where T : Component
    {
        return Find(name).GetComponent<T>();
    }

    protected static Vector3 Position(string name)
    {
        return Find(name).transform.position;
    }
}
