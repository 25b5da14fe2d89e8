using UnityEngine;

/// <summary>
/// Marks a serialized field that the Inspector writes through the named property, so that the
/// property's setter runs when the field is edited there.
/// </summary>
public class SetPropertyAttribute : PropertyAttribute
{
    public string Name { get; private set; }

    public SetPropertyAttribute(string name)
    {
        Name = name;
    }
}
