using System;

namespace VallezaFramework;

/// <summary>
/// 监听同名的场景事件
/// </summary>
public class AddListenerEventAttribute : Attribute { }
