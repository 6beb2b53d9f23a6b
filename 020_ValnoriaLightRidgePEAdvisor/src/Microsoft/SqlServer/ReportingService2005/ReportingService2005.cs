namespace Microsoft.SqlServer.ReportingService2005 {
  using System.Diagnostics;
  using System.Xml.Serialization;
  using System.Web.Services.Protocols;
  using System.ComponentModel;
  using System.Xml;
  using System.Web.Services;
  
  
  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Web.Services.WebServiceBindingAttribute(Name="ReportingService2005Soap", Namespace="http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices")]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(DataSourceDefinitionOrReference))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExpirationDefinition))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecurrencePattern))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(ScheduleDefinitionOrReference))]
  public partial class ReportingService2005 : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private ServerInfoHeader serverInfoHeaderValueField;
    
    private System.Threading.SendOrPostCallback ListSecureMethodsOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateBatchOperationCompleted;
    
    private BatchHeader batchHeaderValueField;
    
    private System.Threading.SendOrPostCallback CancelBatchOperationCompleted;
    
    private System.Threading.SendOrPostCallback ExecuteBatchOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetSystemPropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetSystemPropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeleteItemOperationCompleted;
    
    private System.Threading.SendOrPostCallback MoveItemOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListChildrenOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListDependentItemsOperationCompleted;
    
    private ItemNamespaceHeader itemNamespaceHeaderValueField;
    
    private System.Threading.SendOrPostCallback GetPropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetPropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetItemTypeOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateFolderOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateReportOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetReportDefinitionOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetReportDefinitionOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateResourceOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetResourceContentsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetResourceContentsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetReportParametersOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetReportParametersOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateLinkedReportOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetReportLinkOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetReportLinkOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetRenderResourceOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetExecutionOptionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetExecutionOptionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetCacheOptionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetCacheOptionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback UpdateReportExecutionSnapshotOperationCompleted;
    
    private System.Threading.SendOrPostCallback FlushCacheOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListJobsOperationCompleted;
    
    private System.Threading.SendOrPostCallback CancelJobOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateDataSourceOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetDataSourceContentsOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetDataSourceContentsOperationCompleted;
    
    private System.Threading.SendOrPostCallback EnableDataSourceOperationCompleted;
    
    private System.Threading.SendOrPostCallback DisableDataSourceOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetItemDataSourcesOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetItemDataSourcesOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetItemDataSourcePromptsOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateReportHistorySnapshotOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetReportHistoryOptionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetReportHistoryOptionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetReportHistoryLimitOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetReportHistoryLimitOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListReportHistoryOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeleteReportHistorySnapshotOperationCompleted;
    
    private System.Threading.SendOrPostCallback FindItemsOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateScheduleOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeleteScheduleOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetSchedulePropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetSchedulePropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListScheduledReportsOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListSchedulesOperationCompleted;
    
    private System.Threading.SendOrPostCallback PauseScheduleOperationCompleted;
    
    private System.Threading.SendOrPostCallback ResumeScheduleOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateSubscriptionOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateDataDrivenSubscriptionOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetSubscriptionPropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetDataDrivenSubscriptionPropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetSubscriptionPropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetDataDrivenSubscriptionPropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeleteSubscriptionOperationCompleted;
    
    private System.Threading.SendOrPostCallback PrepareQueryOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetExtensionSettingsOperationCompleted;
    
    private System.Threading.SendOrPostCallback ValidateExtensionSettingsOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListSubscriptionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListSubscriptionsUsingDataSourceOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListExtensionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListEventsOperationCompleted;
    
    private System.Threading.SendOrPostCallback FireEventOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListTasksOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListRolesOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateRoleOperationCompleted;
    
    private System.Threading.SendOrPostCallback DeleteRoleOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetRolePropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetRolePropertiesOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetSystemPoliciesOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetSystemPoliciesOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetPoliciesOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetPoliciesOperationCompleted;
    
    private System.Threading.SendOrPostCallback InheritParentSecurityOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetSystemPermissionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetPermissionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback LogonUserOperationCompleted;
    
    private System.Threading.SendOrPostCallback LogoffOperationCompleted;
    
    private System.Threading.SendOrPostCallback CreateModelOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetModelDefinitionOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetModelDefinitionOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListModelPerspectivesOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetUserModelOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListModelItemChildrenOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetModelItemPermissionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GetModelItemPoliciesOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetModelItemPoliciesOperationCompleted;
    
    private System.Threading.SendOrPostCallback InheritModelItemParentSecurityOperationCompleted;
    
    private System.Threading.SendOrPostCallback RemoveAllModelItemPoliciesOperationCompleted;
    
    private System.Threading.SendOrPostCallback SetModelDrillthroughReportsOperationCompleted;
    
    private System.Threading.SendOrPostCallback ListModelDrillthroughReportsOperationCompleted;
    
    private System.Threading.SendOrPostCallback GenerateModelOperationCompleted;
    
    private System.Threading.SendOrPostCallback RegenerateModelOperationCompleted;
    
    /// <remarks/>
    public ReportingService2005(){
      this.Url = "http://reportserver.example/ReportServer/ReportService2005.asmx";
    }
    
    /// <remarks/>
    public ServerInfoHeader ServerInfoHeaderValue {
      get {
        return this.serverInfoHeaderValueField;
      }
      set {
        this.serverInfoHeaderValueField = value;
      }
    }
    
    /// <remarks/>
    public BatchHeader BatchHeaderValue {
      get {
        return this.batchHeaderValueField;
      }
      set {
        this.batchHeaderValueField = value;
      }
    }
    
    /// <remarks/>
    public ItemNamespaceHeader ItemNamespaceHeaderValue {
      get {
        return this.itemNamespaceHeaderValueField;
      }
      set {
        this.itemNamespaceHeaderValueField = value;
      }
    }
    
    /// <remarks/>
    public event ListSecureMethodsCompletedEventHandler ListSecureMethodsCompleted;
    
    /// <remarks/>
    public event CreateBatchCompletedEventHandler CreateBatchCompleted;
    
    /// <remarks/>
    public event CancelBatchCompletedEventHandler CancelBatchCompleted;
    
    /// <remarks/>
    public event ExecuteBatchCompletedEventHandler ExecuteBatchCompleted;
    
    /// <remarks/>
    public event GetSystemPropertiesCompletedEventHandler GetSystemPropertiesCompleted;
    
    /// <remarks/>
    public event SetSystemPropertiesCompletedEventHandler SetSystemPropertiesCompleted;
    
    /// <remarks/>
    public event DeleteItemCompletedEventHandler DeleteItemCompleted;
    
    /// <remarks/>
    public event MoveItemCompletedEventHandler MoveItemCompleted;
    
    /// <remarks/>
    public event ListChildrenCompletedEventHandler ListChildrenCompleted;
    
    /// <remarks/>
    public event ListDependentItemsCompletedEventHandler ListDependentItemsCompleted;
    
    /// <remarks/>
    public event GetPropertiesCompletedEventHandler GetPropertiesCompleted;
    
    /// <remarks/>
    public event SetPropertiesCompletedEventHandler SetPropertiesCompleted;
    
    /// <remarks/>
    public event GetItemTypeCompletedEventHandler GetItemTypeCompleted;
    
    /// <remarks/>
    public event CreateFolderCompletedEventHandler CreateFolderCompleted;
    
    /// <remarks/>
    public event CreateReportCompletedEventHandler CreateReportCompleted;
    
    /// <remarks/>
    public event GetReportDefinitionCompletedEventHandler GetReportDefinitionCompleted;
    
    /// <remarks/>
    public event SetReportDefinitionCompletedEventHandler SetReportDefinitionCompleted;
    
    /// <remarks/>
    public event CreateResourceCompletedEventHandler CreateResourceCompleted;
    
    /// <remarks/>
    public event SetResourceContentsCompletedEventHandler SetResourceContentsCompleted;
    
    /// <remarks/>
    public event GetResourceContentsCompletedEventHandler GetResourceContentsCompleted;
    
    /// <remarks/>
    public event GetReportParametersCompletedEventHandler GetReportParametersCompleted;
    
    /// <remarks/>
    public event SetReportParametersCompletedEventHandler SetReportParametersCompleted;
    
    /// <remarks/>
    public event CreateLinkedReportCompletedEventHandler CreateLinkedReportCompleted;
    
    /// <remarks/>
    public event GetReportLinkCompletedEventHandler GetReportLinkCompleted;
    
    /// <remarks/>
    public event SetReportLinkCompletedEventHandler SetReportLinkCompleted;
    
    /// <remarks/>
    public event GetRenderResourceCompletedEventHandler GetRenderResourceCompleted;
    
    /// <remarks/>
    public event SetExecutionOptionsCompletedEventHandler SetExecutionOptionsCompleted;
    
    /// <remarks/>
    public event GetExecutionOptionsCompletedEventHandler GetExecutionOptionsCompleted;
    
    /// <remarks/>
    public event SetCacheOptionsCompletedEventHandler SetCacheOptionsCompleted;
    
    /// <remarks/>
    public event GetCacheOptionsCompletedEventHandler GetCacheOptionsCompleted;
    
    /// <remarks/>
    public event UpdateReportExecutionSnapshotCompletedEventHandler UpdateReportExecutionSnapshotCompleted;
    
    /// <remarks/>
    public event FlushCacheCompletedEventHandler FlushCacheCompleted;
    
    /// <remarks/>
    public event ListJobsCompletedEventHandler ListJobsCompleted;
    
    /// <remarks/>
    public event CancelJobCompletedEventHandler CancelJobCompleted;
    
    /// <remarks/>
    public event CreateDataSourceCompletedEventHandler CreateDataSourceCompleted;
    
    /// <remarks/>
    public event GetDataSourceContentsCompletedEventHandler GetDataSourceContentsCompleted;
    
    /// <remarks/>
    public event SetDataSourceContentsCompletedEventHandler SetDataSourceContentsCompleted;
  }
}
