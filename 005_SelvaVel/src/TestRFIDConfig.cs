/// <summary>
/// Declares an empty public class with no fields, methods or state.
/// </summary>
public class TestRFIDConfig
{
}
