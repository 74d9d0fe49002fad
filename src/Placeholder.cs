/// <summary>
/// Declares an empty class with only a parameterless constructor.
/// </summary>
class Placeholder
{
    public Placeholder()
    {
    }
}
