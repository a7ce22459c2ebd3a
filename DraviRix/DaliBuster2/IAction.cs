namespace DraviRix.DaliBuster2
{
    /// <summary>
    /// Values are explicit; StartFreeStyleInjectorWithAWG1 to AWG5 are the consecutive values 7 to
    /// 11.
    /// </summary>
    public enum ActionSpec
    {
        None = 0,
        ArmTrigger = 1,
        StartInjector = 2,
        StartFreestyleInjector = 3,
        StartAwg = 4,
        ToggleScopeTrigger = 5,
        ActionSpecStartADC = 6,
        StartFreeStyleInjectorWithAWG1 = 7,
        StartFreeStyleInjectorWithAWG2 = 8,
        StartFreeStyleInjectorWithAWG3 = 9,
        StartFreeStyleInjectorWithAWG4 = 10,
        StartFreeStyleInjectorWithAWG5 = 11,
    }


    /// <summary>
    /// Actions can be attached to triggers. If a trigger interrupt occurs
    /// its actions are executed
    /// </summary>
    public interface IAction
    {
        int Id { get; }
        ActionSpec Spec { get; set; }
        /// <summary>
        /// ActionParam is a raw uint whose meaning depends on Spec.
        /// </summary>
        uint ActionParam { get; set; }
        uint ActionDeferTime { get; set; }
        /// <summary>
        /// Save and Recall report their outcome through the bool result.
        /// </summary>
        bool Save();
        bool Recall();
    }



}
