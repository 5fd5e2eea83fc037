/*
 * Named integer status codes kept as int constants rather than an enum, so they compare directly
 * with plain int values. They fall into three groups: 0–1, 101–106 and 201–220.
 */
namespace Modules.App.Services.Network
{
    public class ResponseStatus 
    {
        public const int NotConnection = 0;
        public const int ResponseException = 1;
        public const int ClientVersionIsNotCorrect = 101;
        public const int StaticVersinIsNotCorrect = 102;
        public const int IncorrectServerSecurityKey = 103;
        public const int LocaleVersionIsNotCorrect = 104;
        public const int CanotFindAccountForMerging = 106;
        public const int CantFindUserWithSuchId = 201;
        public const int CantFindSocialGift = 213;
        public const int CantSendMoreInvites = 220;
    }
}
