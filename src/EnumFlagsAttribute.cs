using UnityEngine;

/// <summary>
/// Marks an enum field whose value is a set of flags.
/// </summary>
public class EnumFlagsAttribute : PropertyAttribute
{
}
