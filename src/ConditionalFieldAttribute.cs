using UnityEngine;
using System;

/// <summary>
/// Use this attribute to conditionally display a property field in the inspector.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class ConditionalFieldAttribute : PropertyAttribute
{
    /// <summary>
    /// Name of the serialized property whose value decides whether the field is drawn.
    /// </summary>
    public string PropertyToCheck;
    /// <summary>
    /// Value the property is compared with; null when the constructor gets no compareValue.
    /// </summary>
    public object CompareValue;

    /// <summary>
    /// Only draw the field in the inspector if the associated property returns true. Checks for null.
    /// </summary>
    /// <param name="propertyToCheck">The name of the property that returns a bool.</param>
    public ConditionalFieldAttribute(string propertyToCheck, object compareValue = null)
    {
        this.PropertyToCheck = propertyToCheck;
        this.CompareValue = compareValue;
    }
}
