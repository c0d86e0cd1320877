// Stand-in for Unity IAP's generated GooglePlayTangle/AppleTangle: the store tooling makes them from the store's keys; this project holds none.
public class GooglePlayTangle
{
    public static byte[] Data() { return new byte[0]; }
}

public class AppleTangle
{
    public static byte[] Data() { return new byte[0]; }
}
