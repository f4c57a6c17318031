using System.Globalization;

public partial class DepartmentModel : WebView
{
    /// <summary>
    /// 第 i 个决策（从0计）是否受厂房空间限制：每单位要占用厂房空间，
    /// 即 perlimit_plant（一个厂房可放置的数量，见 GetSpace）或 usespace（占用空间，见 GetDecisionUseSpace）大于0，
    /// 如购买/租赁设备。
    /// </summary>
    public static bool IsSpaceLimit(int i)
    {
        // An index past maxDecision or past the Decisions array means "no limit" rather than an
        // exception.
        if (!HaveDecision(i)) return false;
        return IsPositive(GetPerlimit_plant(i)) || IsPositive(GetDecisionUseSpace(i));
    }

    /// <summary>
    /// 第 i 个决策（从0计）是否受产能限制：生产决策，每单位要占用设备产能，
    /// 即 perlimit_device（一台设备可生产的数量，见 GetCapacity）大于0，如生产产品1-3。
    /// </summary>
    public static bool IsMakeLimit(int i)
    {
        if (!HaveDecision(i)) return false;
        return IsPositive(GetPerlimit_device(i));
    }

    //当前部门决策定义中有第 i 个决策
    private static bool HaveDecision(int i)
    {
        return Decisions != null && i >= 0 && i < maxDecision && i < Decisions.Length;
    }

    private static bool IsPositive(string value)
    {
        float f;
        if (value == null) return false;
        // Null, unparsable, zero or negative text all count as false. Invariant culture keeps
        // "1.5" parsing the same on every locale.
        return float.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f) && f > 0;
    }
}
