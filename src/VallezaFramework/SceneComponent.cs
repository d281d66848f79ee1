/*
 * Base for scenes that look objects up by name, send events by reflection to marked methods, and
 * run named timed tasks that UpdateTask advances once per frame. A task added under an existing
 * name replaces the old one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace VallezaFramework;

/// <summary>
/// 场景组件
/// </summary>
public abstract class SceneComponent
{
    private readonly Dictionary<string, Func<float, bool>> tasks = new();

    public abstract void StartComponent();

    public abstract void EndComponent();

    public T GetEntity<T>(string name) => DataFrameComponent.Hierarchy_GetAllObjectsInScene<Transform>().First(t => t.name == name).gameObject.GetComponent<T>();

    public void DisplayEntity(bool display, params string[] names)
    {
        foreach (string name in names)
        {
            GetEntity<Transform>(name).gameObject.SetActive(display);
        }
    }

    public void SendEvent(string eventName)
    {
        // Methods are matched by name on the runtime type and called with no arguments, so each
        // listener must take none.
        foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == eventName && m.IsDefined(typeof(AddListenerEventAttribute))))
        {
            method.Invoke(this, null);
        }
    }

    public void AddTask(string taskName, float time, int count, Action onStart, Action onUpdate, Action onEnd)
    {
        double elapsed = 0;
        tasks[taskName] = deltaTime =>
        {
            onUpdate?.Invoke();
            // With time 1 and 0.1 s frames, onEnd fires on the tenth and twentieth frames. A count
            // of 2 then ends the task, and any leftover time carries into the next period.
            if ((elapsed += deltaTime) < time)
            {
                return false;
            }
            elapsed -= time;
            onEnd?.Invoke();
            return --count == 0;
        };
        onStart?.Invoke();
    }

    public void DeleteTask(string taskName) => tasks.Remove(taskName);

    public void UpdateTask(float deltaTime)
    {
        // Looping over a copy lets callbacks add or delete tasks while the loop runs.
        foreach (var task in tasks.ToList())
        {
            if (task.Value(deltaTime))
            {
                tasks.Remove(task.Key);
            }
        }
    }
}
