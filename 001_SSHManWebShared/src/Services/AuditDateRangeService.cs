/*
 * Turns picked audit days in the reader's time zone into a UTC range from the first day's local
 * midnight through the last tick of the last day; requests lacking either bound are copied with
 * their page number and no conversion.
 */
using SSHManWeb.Shared.Models;

namespace SSHManWeb.Shared.Services;

public static class AuditDateRangeService
{
  public static AuditRequestModel BuildUtcAuditRequestForPickedDays(AuditRequestModel pickedDaysRequest, TimeZoneInfo readerTimeZone)
  {
    ArgumentNullException.ThrowIfNull(pickedDaysRequest);
    ArgumentNullException.ThrowIfNull(readerTimeZone);

    if (!pickedDaysRequest.DateFrom.HasValue || !pickedDaysRequest.DateTo.HasValue)
    {
      return new AuditRequestModel(pickedDaysRequest, pickedDaysRequest.PageNumber);
    }

    var firstDayStartUtc = GetDayStartUtc(pickedDaysRequest.DateFrom.Value, readerTimeZone);
    // Taking the next day's midnight minus one tick keeps the end inclusive, however long the last
    // day is.
    var lastDayEndUtc = GetDayStartUtc(pickedDaysRequest.DateTo.Value.AddDays(1), readerTimeZone).AddTicks(-1);

    return new AuditRequestModel(
      pickedDaysRequest,
      firstDayStartUtc,
      lastDayEndUtc);
  }

  private static DateTime GetDayStartUtc(DateTime pickedDay, TimeZoneInfo readerTimeZone)
  {
    var localDay = DateTime.SpecifyKind(pickedDay.Date, DateTimeKind.Unspecified);
    // At an ambiguous midnight, the larger offset gives the earlier UTC instant.
    var offset = readerTimeZone.IsAmbiguousTime(localDay)
      ? readerTimeZone.GetAmbiguousTimeOffsets(localDay).Max()
      : readerTimeZone.GetUtcOffset(localDay);

    return new DateTimeOffset(localDay, offset).UtcDateTime;
  }
}
