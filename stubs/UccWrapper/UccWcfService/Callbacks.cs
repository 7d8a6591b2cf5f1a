// Stand-in for the UC client's client library (UccWrapper): the callback contracts the add-in implements.
namespace UccWrapper.UccWcfService
{
    public interface ConnectionApiCallback
    {
        void OnUccEvent(UccEventBase uccEvent);
    }

    public interface ContactResolverApiCallback
    {
        UccResolvedContact ResolveNumberToName(string number);

        UccResolvedContact[] FindContactsByName(string searchString);

        bool IsResolverReady();
    }

    public interface CalendarStateApiCallback
    {
        UccOfficeCalendarState GetOfficeCalendarState();
    }
}
