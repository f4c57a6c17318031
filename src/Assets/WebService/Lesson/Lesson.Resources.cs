public partial class Lesson
{
    /// <summary>
    /// 按资源编码保存资源余额（Parse_ResourceBalances 找到资源定义后调用）。
    /// 参数："资源定义|资源uid,数量,金额,序号"，
    /// 资源定义是 session RESA0..RESA10 的值 "编码|...|...|资源uid"（第4段是资源uid，第1段是编码，如 I01）。
    /// 数量存入 RS_编码（DB.Set_ResourceBalance），并刷新由它派生的原材料余额（DB.RefreshSession）。
    /// </summary>
    public void User_Resources_Code(string resource)
    {
        // A null input and each of the malformed cases below return without touching any balance.
        if (resource == null) return;

        //末尾三段是 数量,金额,序号；前面是 资源定义|资源uid
        string[] parts = resource.Split(',');
        // At least four comma-separated parts are needed: the definition plus quantity, amount and
        // index. For "I01|a|b|uid1,5,300,2", quantity is "5" and the definition is "I01|a|b|uid1".
        // Commas inside the definition are joined back. The amount and the index are never read.
        if (parts.Length < 4) return;
        string quantity = parts[parts.Length - 3].Trim();
        string resinfo = string.Join(",", parts, 0, parts.Length - 3);

        string[] fields = resinfo.Split('|');
        string code = fields[0].Trim();
        // If the first '|' field is blank, the last field is used instead. For "|a|b|uid1" the
        // code becomes "uid1".
        if (code.Length == 0)
        {
            //没有编码时用资源uid
            code = fields[fields.Length - 1].Trim();
        }
        if (code.Length == 0) return;
        if (quantity.Length == 0) quantity = "0";

        // The balance is stored before RefreshSession, so the refresh sees the new quantity.
        DB.Set_ResourceBalance(code, quantity);
        DB.RefreshSession();
    }
}
