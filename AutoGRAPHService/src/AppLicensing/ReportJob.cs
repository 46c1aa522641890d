/*
 * Holds the inputs of one report render and a signal that shows whether it has finished, and
 * groups such jobs into a batch that can be polled. A ReportJob carries settings, period, device
 * list, format flags and a dictionary for rendered output that the caller passes in. Whoever runs
 * the job sets doneSignal. ReportBatch copies the jobs into an array and reports AllDone once
 * every job's signal is set.
 */
namespace AppLicensing
{
using System;
using System.Linq;
using System.Threading;
using System.Collections.Concurrent;
using AGShell = AutoGRAPHShell;

using System.Collections.Generic;

internal class ReportJob
{
    internal readonly AGShell.Classes.GlobalSettings settings;
    internal readonly string reportTitle;
    internal readonly string outputFolder;
    /// <summary>
    /// The caller passes this dictionary in and the job stores it, so output written here is
    /// visible outside the job.
    /// </summary>
    internal readonly ConcurrentDictionary<string, byte[]> renderedBytes;
    internal readonly bool useCache;
    internal readonly AutoGRAPHService.ReportFormat reportFormat;
    internal readonly bool showHeader;
    internal readonly bool skipEmpty;
    internal readonly DateTime fromDate;
    internal readonly DateTime toDate;
    internal readonly Guid[] deviceIds;

    /// <summary>
    /// Starts unset, and AllDone reads it to decide whether the job has finished.
    /// </summary>
    internal readonly ManualResetEvent doneSignal = new ManualResetEvent(false);

    internal ReportJob(AGShell.Classes.GlobalSettings settings,
        string reportTitle, string outputFolder, ConcurrentDictionary<string, byte[]> renderedBytes, Guid[] deviceIds, DateTime fromDate, DateTime toDate, bool useCache, AutoGRAPHService.ReportFormat reportFormat, bool skipEmpty,
        bool showHeader)
    {
        this.settings = settings;
        this.outputFolder = outputFolder;
        this.reportTitle = reportTitle;
        this.renderedBytes = renderedBytes;
        this.deviceIds = deviceIds;
        this.fromDate = fromDate;
        this.toDate = toDate;
        this.useCache = useCache;
        this.reportFormat = reportFormat;
        this.skipEmpty = skipEmpty;
        this.showHeader = showHeader;
        this.doneSignal.Reset();
    }
}

internal class ReportBatch
{
    internal readonly ReportJob[] jobs;
    internal DateTime createdAt = DateTime.Now;
    internal ReportBatch(IEnumerable<ReportJob> en)
    {
        this.jobs = en.ToArray();
    }

    internal bool AllDone
    {
        get
        {
            // Each job's signal is waited on for up to 1 ms, and All stops at the first unset one.
            // A poll therefore takes about 1 ms per pending job, and an empty batch counts as
            // done.
            return
            this.jobs.All(o =>
                o.doneSignal.WaitOne(1));
        }
    }
}
}
