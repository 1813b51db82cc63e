/*
 * Declares a public class with no members, in a namespace of the same name.
 */
namespace SharedResources
{
    public class SharedResources
    {
    }
}
