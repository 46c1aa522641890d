namespace AutoGRAPHService
{
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

public abstract class AbstractAutoGRAPHService
{
    /// <summary>
    /// Stands for a value that can't be had, and in a stage mask for any one character.
    /// </summary>
    public const string NULLSPECIAL = "?";
}

/// <summary>
/// A stage name mask: '*' stands for any characters, NULLSPECIAL for any one.
/// </summary>
public class MaskFinder
{
    private readonly Regex regex;

    public MaskFinder(string mask)
    {
        regex = new Regex("^" + Regex.Escape(mask).Replace(@"\*", ".*").Replace(Regex.Escape(AbstractAutoGRAPHService.NULLSPECIAL), ".") + "$");
    }

    public bool IsMatch(string name) { return regex.IsMatch(name); }
}

/// <summary>
/// One WaitData call: the devices it waits for by the names of their data folders, and those
/// whose data changed, with the changed file.
/// </summary>
internal class FileWatchState
{
    internal readonly FileSystemWatcher watcher;
    internal readonly ManualResetEvent stopEvent;
    internal readonly Dictionary<string, Guid> guidsByName;
    internal readonly ConcurrentDictionary<Guid, string> pendingNames = new ConcurrentDictionary<Guid, string>();
    internal CountdownEvent countdown;

    internal FileWatchState(FileSystemWatcher watcher, ManualResetEvent stopEvent, Dictionary<string, Guid> guidsByName)
    {
        this.watcher = watcher;
        this.stopEvent = stopEvent;
        this.guidsByName = guidsByName;
    }
}
}
