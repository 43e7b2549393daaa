// Stand-ins for types of the Branch SDK (BranchUniversalObject, BranchLinkProperties) and the
// OneSignal SDK (OSNotificationOpenedResult): the scripts only hold or receive them.
public class BranchUniversalObject
{
}

public class BranchLinkProperties
{
}

public class OSNotificationOpenedResult
{
}
