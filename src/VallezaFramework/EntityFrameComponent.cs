/*
 * Switches named objects on or off under a process name. For each process it records every
 * object's active state from before that process first changed it. EntityReleaseProcess puts those
 * states back and forgets the process. Instance is the shared copy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VallezaFramework;

/// <summary>
/// 实体框架组件
/// </summary>
public class EntityFrameComponent
{
    public static readonly EntityFrameComponent Instance = new();

    private readonly Dictionary<string, Dictionary<GameObject, bool>> processes = new();

    public void DisplayEntity(string processName, bool display, params string[] names)
    {
        processes.TryAdd(processName, new());
        foreach (string name in names)
        {
            GameObject entity = DataFrameComponent.Hierarchy_GetAllObjectsInScene<Transform>().First(t => t.name == name).gameObject;
            // TryAdd keeps the first recorded state, so later calls in the same process cannot
            // overwrite it.
            processes[processName].TryAdd(entity, entity.activeSelf);
            entity.SetActive(display);
        }
    }

    public void EntityReleaseProcess(string processName)
    {
        if (processes.Remove(processName, out var states))
        {
            foreach (var state in states)
            {
                state.Key.SetActive(state.Value);
            }
        }
    }
}
