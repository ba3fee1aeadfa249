/// <summary>
/// Shape choice for a trigger: sphere, cube or custom.
/// </summary>
public enum TriggerType
{
    Sphere,
    Cube,
    Custom
}
