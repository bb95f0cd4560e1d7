/// <summary>
/// Star2's behaviour; its hide clip is Star5Hide, from its own type name.
/// </summary>
public class Star5 : Star2
{
}
