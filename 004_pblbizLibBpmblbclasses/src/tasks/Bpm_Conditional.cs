using pbl_bizLibBpm_blb.classes.runtime;
using raldelio.system.tracking;

namespace pbl_bizLibBpm_blb.tasks
{
    /// <summary>
    /// The condition of a conditional activity: gives "%TRUE()" as ConditionValue when the
    /// Condition reads as true ("%TRUE()" or "TRUE", any case), else "%FALSE()". An If is
    /// designed from this task.
    /// </summary>
    public class Bpm_Conditional_Begin : RuntimeBusinessTask
    {
        public string Condition { get; set; }

        public string ConditionValue { get; set; }

        protected override void Process(ref TaskLog aTaskLog)
        {
            string tCondition = (Condition == null) ? "" : Condition.Trim().ToUpper();
            ConditionValue = (tCondition == "%TRUE()" || tCondition == "TRUE") ? "%TRUE()" : "%FALSE()";
        }
    }

    /// <summary>
    /// The condition of an If activity: a false one skips the If's block.
    /// </summary>
    public class Bpm_Conditional_If : Bpm_Conditional_Begin
    {
    }

    /// <summary>
    /// The condition of a While activity: its block runs again while it is true.
    /// </summary>
    public class Bpm_Conditional_While : Bpm_Conditional_Begin
    {
    }
}
