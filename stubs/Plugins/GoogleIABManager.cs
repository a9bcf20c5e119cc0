// Stand-in for the billing plug-in's store events.
using System;

public static class GoogleIABManager {
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;

    internal static void RaiseBillingSupported() {
        if (billingSupportedEvent != null) billingSupportedEvent();
    }
}
