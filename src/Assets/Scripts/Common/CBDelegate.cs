//通用回调
public delegate void CBDelegate();

/// <summary>
/// Callback form that carries one argument of a type the caller chooses.
/// </summary>
public delegate void CBDelegate<T>(T arg);
