/// <summary>
/// Stored as an int in the "Gender" prefs; a stored 0 is shown as "Male".
/// </summary>
public enum Gender
{
    Male = 0,
    Female = 1
}
