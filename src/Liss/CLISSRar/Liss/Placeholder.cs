class Placeholder
{
    public Placeholder()
    {
    }
}
