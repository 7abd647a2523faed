using System;

/// <summary>
/// Marks a string field that is not text for translation.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DontLocalizeAttribute : Attribute {
}
