/// <summary>
/// Declares a public class with no fields, methods or constructors of its own.
/// </summary>
public class OutpostManager
{
}
