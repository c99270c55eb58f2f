namespace EVMETOR.Common.Common
{
    /// <summary>
    /// Paths of the cloud member service, appended to CloudMemberService.GetUrl's host. The service's
    /// own path list is not in the repo; these follow the one path the code names
    /// (/basic-program/user-service/app/memberinfo/updateCardLevel), and the stand-in serves them.
    /// </summary>
    public static class CloudConfig
    {
        public const string VIP_LOCAL_BATCH_CREATE_COUNT = "/basic-program/user-service/app/memberinfo/localBatchCreateCount";
        public const string VIP_LOCAL_BATCH_CREATE = "/basic-program/user-service/app/memberinfo/localBatchCreate";
        public const string ACCOUNT_LOCAL_BATCH_CREATE_COUNT = "/basic-program/user-service/app/memberaccount/localBatchCreateCount";
        public const string ACCOUNT_LOCAL_BATCH_CREATE = "/basic-program/user-service/app/memberaccount/localBatchCreate";
        public const string VIP_LEVEL_ALL_QUERY = "/basic-program/user-service/app/memberlevel/queryAll";
        public const string VIP_SAVE_CONSUME_ORDER = "/basic-program/user-service/app/consumeorder/save";
        public const string VIP_CONFIRM_CONSUME_ORDER = "/basic-program/user-service/app/consumeorder/confirm";
        public const string VIP_REFUND_CONSUME_ORDER = "/basic-program/user-service/app/consumeorder/refund";
        public const string VIP_SCORE_ORDER_CREATE = "/basic-program/user-service/app/scoredorder/create";
    }
}
