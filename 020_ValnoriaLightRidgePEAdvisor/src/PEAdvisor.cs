/*
 * Declares the delegate signatures and enums shared by the advisor's run handling: callbacks for
 * run start, completion, cycle completion and stop, for received point and trend data, saves and
 * label updates, and enums naming message states, run conditions, run types and where a PE call
 * executes. Every enum here ends with NONE except MethodExecutionMode, which has only UI and
 * WORKER.
 */
using System;

namespace Valnoria.LightRidge.PEAdvisor
{
    public delegate void LastExecutedRunDel();
    public delegate void InitiatePreExtractionDel();
    /// <summary>
    /// Unlike the sender-and-EventArgs run delegates below, this one receives only
    /// RunStartedEventArgs, which carries the start and end times and the data source.
    /// </summary>
    public delegate void RunStartedDel(RunStartedEventArgs e);
    public delegate void RunCompletedDel(object sender, EventArgs e);
    public delegate void RunCycleCompletedDel(object sender, EventArgs e);
    public delegate void RunStoppedDel(object sender, EventArgs e);
    /// <summary>
    /// Takes the start and end times as strings, not DateTime values.
    /// </summary>
    public delegate void ThreadRun(string startTime, string endTime);
    public delegate void TimerProcessDel(object sender, EventArgs e);
    public delegate void UIUpdateDel(BusinessObjects.LordaVexPoint point, BusinessObjects.BELLATORHistData histData);
    public delegate void ReceivedPointDataDel(Valnoria.LightRidge.BusinessObjects.BELLATORHistData point, string startTime, string endTime);
    public delegate void PostProcessReadWriteDel();
    /// <summary>
    /// Passes the site component property values, site group qualifier values and aggregate
    /// property values together in a single call.
    /// </summary>
    public delegate void SaveChangesDel(Valnoria.LightRidge.BusinessObjects.BELLATORSiteComponentPropertyValues bellatorSiteCompPropvalues, Valnoria.LightRidge.BusinessObjects.BELLATORSiteGroupPropertyQualifierValues bellatorSiteGroupQualValues, Valnoria.LightRidge.BusinessObjects.BELLATORAggregatePropertyValues bellatorAggregatePropValues);
    public delegate void ProcessSnapShotForRebuildWaterModelDel();
    public delegate void TrendPointRecievedDel(BusinessObjects.BELLATORSiteComponentPropertyValueChangeUserAndTime siteCompPropValueChange);
    public delegate void SetLabelDel(string text);
    public delegate void ProcessReadWriteDelegate();

    /// <summary>
    /// Internal, so it is visible only within this assembly; it receives the AppDomain to unload.
    /// </summary>
    internal delegate void scriptingAppDomainUnloadDelegate(AppDomain scriptingAppDomainToUnload);

    /// <summary>
    /// message state.
    /// </summary>
    public enum MessageStateEnum
    {
        PAUSED,
        RESUME,
        STOP,
        ACTIVE,
        PROCESSING,
        PROCESSED,
        NONE
    }
    
    /// <summary>
    /// Variable to add to hash table, that tells how to recalc
    /// </summary>
    public enum RunConditionEnum
    {
        CURRENT_RUN_WITH_INCREMENT,
        CURRENT_RUN_WITH_CUSTOM_TIME,
        CURRENT_RUN_WITH_INCREMENT_NEXT_STEP,
        CURRENT_RUN_AUTO_WITH_CUSTOM_BOUNDARIES,
        CURRENT_RUN_WITHOUT_INCREMENT,
        TUNING_RUN_WITH_SEQUENTIAL_DATASETS,
        TUNING_RUN_WITH_RANDOM_DATASETS,
        HISTORY_RUN_WITH_CUSTOM_TIME,
        TUNING_RUN_WITH_INCREMENT,
        OFFLINE_RUN_WITH_SEQUENTIAL_DATASETS,
        OFFLINE_RUN_WITH_RANDOM_DATASETS,
        OFFLINE_RUN_WITH_INCREMENT,
        NONE
    };
    
    /// <summary>
    /// This type determines how the PE call is executed.
    /// </summary>
    public enum MethodExecutionMode
    {
        UI,
        WORKER
    }

    public enum RunTypeEnum
    {
        SINGLE_RUN,
        AUTO_RUN,
        SINGLE_RUN_ENTERED_WINDOW,
        SINGLE_RUN_STEP_NEXT,
        SINGLE_RUN_ADVANCE_NOW,
        NONE
    };
}
