/// <summary>
/// A ButtonPanel whose hide clip, taken from its type name, is Star2Hide.
/// </summary>
public class Star2 : ButtonPanel
{
}
