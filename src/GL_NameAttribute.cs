using UnityEngine;

/// <summary>
/// Property attribute that stores one name string given at construction.
/// </summary>
public class GL_NameAttribute : PropertyAttribute
{
    public string _name;
    public GL_NameAttribute(string name)
    {
        _name = name;
    }
}
