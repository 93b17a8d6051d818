/*
 * Channels a notice can target; Unsupported comes first, so it is the value of any unset field.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model.Notices;
public enum NoticeChannelType
{
    Unsupported,
    ObbeZoApp,
    ObbeZoWeb,
    SelfServiceWeb,
    MiniAppBindEmvToken,
    MiniAppSettleDebt,
}
