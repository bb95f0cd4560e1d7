/// <summary>
/// A Stone1 under another type name, adding no members of its own.
/// </summary>
public class Stone5 : Stone1
{
}
