// The bindings' example on the device stand-in (written with the bindings' issue).
public static class IosExample
{
    public static int Run()
    {
        System.Console.WriteLine("the bindings' example is not built yet");
        return 1;
    }
}
