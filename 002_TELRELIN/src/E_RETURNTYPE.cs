/// <summary>
/// Refusal codes the account server puts in A2C_Login.uAct. eRet_IlligalClient is also the id of
/// the string shown for it.
/// </summary>
public enum E_RETURNTYPE : uint
{
    eRet_ClientVersionNotLatest = 1,   //客户端版本不是最新
    eRet_IlligalClient = 2,            //非法客户端
}
