/*
 * Finds objects of type T through FindObjectsOfType, inactive ones included.
 */
using UnityEngine;

namespace VallezaFramework;

/// <summary>
/// 数据框架组件
/// </summary>
public static class DataFrameComponent
{
    public static T[] Hierarchy_GetAllObjectsInScene<T>() => Object.FindObjectsOfType<T>(true);
}
