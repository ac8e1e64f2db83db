namespace GalteMex.CSharpAPI
{
    /// <summary>
    /// The HTTP method that ApiClient uses for a call.
    /// </summary>
    enum APIMethodType
    {
        Get,
        Put,
        Post,
        Delete
    }
}
