// Stand-in for Mono.Android (not available here): the Java base object of Android's types.
namespace Java.Lang
{
    public class Object
    {
    }
}
