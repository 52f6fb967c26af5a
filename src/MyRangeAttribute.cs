using UnityEngine;

/// <summary>
/// Range of a value field, read through PublicMethod.GetMyRange.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field | System.AttributeTargets.Property)]
public class MyRangeAttribute : PropertyAttribute
{
	public MyRangeAttribute(float min, float max)
	{
	}
}
