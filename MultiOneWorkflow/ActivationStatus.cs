/// <summary>
/// Status codes with fixed integer values from 0 to 23, where Ok is 0; CheckActivationStatus in
/// ILicenseService returns them. Because each value is written out, reordering the members keeps
/// every name tied to the same number.
/// </summary>
internal enum ActivationStatus
{
    Ok = 0,
    Unknown = 1,
    Failed = 2,
    InvalidProductKey = 3,
    ProductNeedsToBeActivated = 4,
    ConnectionToTheServerFailed = 5,
    AlreadyActivatedAndMaxReached = 6,
    KeyRevoked = 7,
    GuidDoesNotMatch = 8,
    TurboActivateDatFailedToLoad = 9,
    ActivationExpired = 10,
    Reactivate = 11,
    HardwareIdGenerationFailed = 12,
    BufferToSmall = 13,
    Permission = 14,
    FlagsPassedInvalid = 15,
    VirtualMachineNotAllowed = 16,
    ExtraDataToLong = 17,
    InvalidArgs = 18,
    KeyForTurbofloatNotTurboactivate = 19,
    ConnectionToTheServerFailedWaitFiveHours = 20,
    TrialIsCorrupted = 21,
    TrialExtentionAlreadyUsed = 22,
    AndroidInitialisationNotDone = 23
}
