using UnityEngine;

/// <summary>
/// Asks the Unity editor's Inspector to hide a field unless the bool field named
/// conditionalSourceField is on. Only the editor reads it.
/// </summary>
public class ConditionalHideAttribute : PropertyAttribute
{
    public string ConditionalSourceField;
    public bool HideInInspector;

    public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector)
    {
        ConditionalSourceField = conditionalSourceField;
        HideInInspector = hideInInspector;
    }
}
