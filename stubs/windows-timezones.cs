// Stand-in for the Windows time-zone database, which LMView names zones from (FindSystemTimeZoneById
// with IDs such as "India Standard Time"). Mono on Linux knows only the IANA zones, so this makes a zone
// folder for Mono's TZDIR: every zone of /usr/share/zoneinfo, plus each Windows ID as a link to its zone.
// Run: dotnet run stubs/windows-timezones.cs -- <folder>
string folder = Path.GetFullPath(args[0]);
Directory.CreateDirectory(folder);
foreach (string entry in Directory.GetFileSystemEntries("/usr/share/zoneinfo"))
    Link(Path.Combine(folder, Path.GetFileName(entry)), entry);
foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
    if (TimeZoneInfo.TryConvertIanaIdToWindowsId(zone.Id, out string? windowsId)
        && TimeZoneInfo.TryConvertWindowsIdToIanaId(windowsId, out string? ianaId))
        Link(Path.Combine(folder, windowsId), Path.Combine("/usr/share/zoneinfo", ianaId));

static void Link(string path, string target)
{
    if (!File.Exists(path) && !Directory.Exists(path))
        File.CreateSymbolicLink(path, target);
}
