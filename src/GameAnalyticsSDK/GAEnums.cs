/*
 * Analytics enumerations with explicit numeric values; most begin at 1, while GAPlatform keeps 0
 * for None.
 */
namespace GameAnalyticsSDK
{
    public enum GAErrorSeverity
    {
        Debug = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Critical = 5
    }

    public enum GAGender
    {
        Male = 1,
        Female = 2
    }

    public enum GAPlatform
    {
        None = 0,
        iOS = 1,
        Android = 2
    }

    public enum GAPlatformSignUp
    {
        /// <summary>
        /// Numbers platforms from 0, one below GAPlatform, so converting between the two by value
        /// shifts the platform.
        /// </summary>
        iOS = 0,
        Android = 1
    }

    public enum GAProgressionStatus
    {
        Start = 1,
        Complete = 2,
        Fail = 3
    }

    public enum GAResourceFlowType
    {
        Source = 1,
        Sink = 2
    }
}
