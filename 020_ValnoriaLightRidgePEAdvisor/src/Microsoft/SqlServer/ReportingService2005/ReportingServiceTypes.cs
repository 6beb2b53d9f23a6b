// The report server proxy's own types (ReportingService2005.cs and ReportingServiceDelegatesAndEnums.cs name them; they are
// generated from the service description with the proxy): the calls the report window makes and
// the one ApplicationManager's AddReportDialog deploys with (CreateReport), the items and data
// sources the report window reads, the header and definition types the proxy's signatures name, and the
// *CompletedEventArgs its event delegates take. Only what the proxy and its callers use.
using System;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Microsoft.SqlServer.ReportingService2005 {

    public partial class ReportingService2005 {

        /// <summary>The items under <paramref name="Item"/>; with Recursive, the whole subtree.</summary>
        [SoapDocumentMethod(ReportingService2005.ServiceNamespace + "/ListChildren", RequestNamespace = ReportingService2005.ServiceNamespace, ResponseNamespace = ReportingService2005.ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlArray("CatalogItems")]
        public CatalogItem[] ListChildren(string Item, bool Recursive) {
            // Invoke sends a synchronous request built from the attributes above. The wrapped
            // style puts the arguments in an element named after the method, and because no
            // XmlElement names are given, the parameter names Item and Recursive become the
            // element names, so renaming them changes what the server receives.
            object[] results = this.Invoke("ListChildren", new object[] { Item, Recursive });
            // Slot 0 of the returned array holds the deserialized return value, the CatalogItems
            // array; a server fault comes out of Invoke as an exception, so this line runs only on
            // success.
            return (CatalogItem[])results[0];
        }

        /// <summary>The data sources of the report at <paramref name="Item"/>.</summary>
        [SoapDocumentMethod(ReportingService2005.ServiceNamespace + "/GetItemDataSources", RequestNamespace = ReportingService2005.ServiceNamespace, ResponseNamespace = ReportingService2005.ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlArray("DataSources")]
        public DataSource[] GetItemDataSources(string Item) {
            // Same wrapped, literal form as ListChildren, so the parameter name Item is also the
            // request element's name.
            object[] results = this.Invoke("GetItemDataSources", new object[] { Item });
            // Expects the DataSources array that the return attribute names; in each entry, Item
            // is filled only for an inline definition, as DataSource explains.
            return (DataSource[])results[0];
        }

        /// <summary>Puts the report definition <paramref name="Definition"/> on the server as <paramref name="Report"/> under <paramref name="Parent"/>.</summary>
        [SoapDocumentMethod(ReportingService2005.ServiceNamespace + "/CreateReport", RequestNamespace = ReportingService2005.ServiceNamespace, ResponseNamespace = ReportingService2005.ServiceNamespace, Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void CreateReport(string Report, string Parent, bool Overwrite, [XmlElement(DataType = "base64Binary")] byte[] Definition) {
            // Definition is sent as base64 text because of its XmlElement data type, so the bytes
            // arrive unchanged whatever encoding they hold. Overwrite travels as a plain boolean,
            // and nothing is read back from the call's results.
            this.Invoke("CreateReport", new object[] { Report, Parent, Overwrite, Definition });
        }

        /// <summary>
        /// Every XmlType, XmlRoot and SoapDocumentMethod attribute in this file refers to this
        /// constant, so request and response elements match the server's only while it equals the
        /// service's namespace exactly.
        /// </summary>
        internal const string ServiceNamespace = "http://schemas.microsoft.com/sqlserver/2005/06/30/reporting/reportingservices";
    }

    /// <summary>
    /// Only Name, Path and Type are mapped; the serializer skips the other elements the server
    /// sends for an item, so reading another property means adding a public field named like its
    /// element.
    /// </summary>
    [XmlType(Namespace = ReportingService2005.ServiceNamespace)]
    public class CatalogItem {
        public string Name;
        /// <summary>
        /// The item's full catalog path, the same form the Item parameters of ListChildren and
        /// GetItemDataSources take.
        /// </summary>
        public string Path;
        public ItemTypeEnum Type;
    }

    /// <summary>
    /// One named data source of a report, as GetItemDataSources returns it.
    /// </summary>
    [XmlType(Namespace = ReportingService2005.ServiceNamespace)]
    public class DataSource {
        public string Name;
        /// <summary>
        /// Maps only the element named DataSourceDefinition. An element of any other name in this
        /// position has no mapping here, so Item is left null and readers must check for null
        /// before casting to DataSourceDefinition.
        /// </summary>
        [XmlElement("DataSourceDefinition", typeof(DataSourceDefinition))]
        public DataSourceDefinitionOrReference Item;
    }

    /// <summary>
    /// XmlInclude registers the derived type so the serializer accepts it and writes it wherever
    /// this base type is declared; the base itself carries no data.
    /// </summary>
    [XmlType(Namespace = ReportingService2005.ServiceNamespace)]
    [XmlInclude(typeof(DataSourceDefinition))]
    public class DataSourceDefinitionOrReference {
    }

    [XmlType(Namespace = ReportingService2005.ServiceNamespace)]
    public class DataSourceDefinition : DataSourceDefinitionOrReference {
        /// <summary>
        /// The only definition field kept, holding the connection string as the server returns it;
        /// other definition settings are dropped when the response is read.
        /// </summary>
        public string ConnectString;
    }

    /// <summary>
    /// Has no members, so an instance serializes as an element with no content, and any content the
    /// server sends for this type is discarded.
    /// </summary>
    [XmlType(Namespace = ReportingService2005.ServiceNamespace)]
    public class ExpirationDefinition {
    }

    /// <summary>
    /// Likewise empty, so none of a pattern's settings survive a trip through this type.
    /// </summary>
    [XmlType(Namespace = ReportingService2005.ServiceNamespace)]
    public class RecurrencePattern {
    }

    /// <summary>
    /// Also empty; whatever the server places inside this element is lost on reading.
    /// </summary>
    [XmlType(Namespace = ReportingService2005.ServiceNamespace)]
    public class ScheduleDefinitionOrReference {
    }

    /// <summary>
    /// A SOAP header type with no fields, so attaching one sends an empty header element and one
    /// returned by the server yields no values. IsNullable false means a null root element is left
    /// out rather than written as nil.
    /// </summary>
    [XmlType(Namespace = ReportingService2005.ServiceNamespace)]
    [XmlRoot(Namespace = ReportingService2005.ServiceNamespace, IsNullable = false)]
    public class ServerInfoHeader : SoapHeader {
    }

    /// <summary>
    /// Same empty shape as ServerInfoHeader; it carries no batch data in either direction.
    /// </summary>
    [XmlType(Namespace = ReportingService2005.ServiceNamespace)]
    [XmlRoot(Namespace = ReportingService2005.ServiceNamespace, IsNullable = false)]
    public class BatchHeader : SoapHeader {
    }

    /// <summary>
    /// Also memberless; wherever it is attached, it contributes only an empty element.
    /// </summary>
    [XmlType(Namespace = ReportingService2005.ServiceNamespace)]
    [XmlRoot(Namespace = ReportingService2005.ServiceNamespace, IsNullable = false)]
    public class ItemNamespaceHeader : SoapHeader {
    }

    /// <summary>
    /// Like most argument types below, it takes no results array and has no Result, so a completion
    /// handler can read only Error, Cancelled and UserState. The constructor is internal, so only
    /// code in this assembly creates one.
    /// </summary>
    public class CancelJobCompletedEventArgs : AsyncCompletedEventArgs {
        internal CancelJobCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class CreateBatchCompletedEventArgs : AsyncCompletedEventArgs {
        internal CreateBatchCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class CreateDataDrivenSubscriptionCompletedEventArgs : AsyncCompletedEventArgs {
        internal CreateDataDrivenSubscriptionCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class CreateModelCompletedEventArgs : AsyncCompletedEventArgs {
        internal CreateModelCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// CreateReport returns nothing, so this carries only the completion status, and a failed
    /// deployment shows up as a non-null Error.
    /// </summary>
    public class CreateReportCompletedEventArgs : AsyncCompletedEventArgs {
        internal CreateReportCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class CreateReportHistorySnapshotCompletedEventArgs : AsyncCompletedEventArgs {
        internal CreateReportHistorySnapshotCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class CreateScheduleCompletedEventArgs : AsyncCompletedEventArgs {
        internal CreateScheduleCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class CreateSubscriptionCompletedEventArgs : AsyncCompletedEventArgs {
        internal CreateSubscriptionCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Has no Result, so a FindItems completion handler cannot get the found items from this type.
    /// </summary>
    public class FindItemsCompletedEventArgs : AsyncCompletedEventArgs {
        internal FindItemsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GenerateModelCompletedEventArgs : AsyncCompletedEventArgs {
        internal GenerateModelCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetCacheOptionsCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetCacheOptionsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetDataDrivenSubscriptionPropertiesCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetDataDrivenSubscriptionPropertiesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetDataSourceContentsCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetDataSourceContentsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetExecutionOptionsCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetExecutionOptionsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetExtensionSettingsCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetExtensionSettingsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetItemDataSourcePromptsCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetItemDataSourcePromptsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// One of the two argument types here that keep the raw results array; it is stored as passed
    /// and read only through Result.
    /// </summary>
    public class GetItemDataSourcesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal GetItemDataSourcesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <summary>
        /// Reading Result first calls RaiseExceptionIfNecessary, which throws when the call failed
        /// (wrapping Error) or was cancelled, so a handler should check Error and Cancelled before
        /// touching it.
        /// </summary>
        public DataSource[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Slot 0 is the method's return value, the same slot the synchronous
                // GetItemDataSources reads.
                return (DataSource[])this.results[0];
            }
        }
    }

    /// <summary>
    /// Holds no item type, only the completion status.
    /// </summary>
    public class GetItemTypeCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetItemTypeCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetModelDefinitionCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetModelDefinitionCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetModelItemPermissionsCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetModelItemPermissionsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetModelItemPoliciesCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetModelItemPoliciesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetPermissionsCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetPermissionsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetPoliciesCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetPoliciesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetPropertiesCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetPropertiesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetRenderResourceCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetRenderResourceCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Carries no report definition bytes; only the completion status reaches the handler.
    /// </summary>
    public class GetReportDefinitionCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetReportDefinitionCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetReportHistoryLimitCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetReportHistoryLimitCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetReportHistoryOptionsCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetReportHistoryOptionsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetReportLinkCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetReportLinkCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// No parameter list travels in this type, so a handler learns only whether the call finished.
    /// </summary>
    public class GetReportParametersCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetReportParametersCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetResourceContentsCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetResourceContentsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetRolePropertiesCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetRolePropertiesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetSchedulePropertiesCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetSchedulePropertiesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetSubscriptionPropertiesCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetSubscriptionPropertiesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetSystemPermissionsCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetSystemPermissionsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetSystemPoliciesCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetSystemPoliciesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetSystemPropertiesCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetSystemPropertiesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class GetUserModelCompletedEventArgs : AsyncCompletedEventArgs {
        internal GetUserModelCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// Same shape as GetItemDataSourcesCompletedEventArgs, but for ListChildren.
    /// </summary>
    public class ListChildrenCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;

        internal ListChildrenCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public CatalogItem[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Returns the CatalogItems array from slot 0, and only after the error and cancel
                // checks have passed.
                return (CatalogItem[])this.results[0];
            }
        }
    }

    public class ListDependentItemsCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListDependentItemsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListEventsCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListEventsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListExtensionsCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListExtensionsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListJobsCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListJobsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListModelDrillthroughReportsCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListModelDrillthroughReportsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListModelItemChildrenCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListModelItemChildrenCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListModelPerspectivesCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListModelPerspectivesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// No history entries are kept; the handler sees only Error, Cancelled and UserState.
    /// </summary>
    public class ListReportHistoryCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListReportHistoryCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListRolesCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListRolesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListScheduledReportsCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListScheduledReportsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListSchedulesCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListSchedulesCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListSecureMethodsCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListSecureMethodsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListSubscriptionsCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListSubscriptionsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListSubscriptionsUsingDataSourceCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListSubscriptionsUsingDataSourceCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class ListTasksCompletedEventArgs : AsyncCompletedEventArgs {
        internal ListTasksCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class PrepareQueryCompletedEventArgs : AsyncCompletedEventArgs {
        internal PrepareQueryCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class RegenerateModelCompletedEventArgs : AsyncCompletedEventArgs {
        internal RegenerateModelCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class SetModelDefinitionCompletedEventArgs : AsyncCompletedEventArgs {
        internal SetModelDefinitionCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    public class SetReportDefinitionCompletedEventArgs : AsyncCompletedEventArgs {
        internal SetReportDefinitionCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }

    /// <summary>
    /// The last of the result-less types. Giving any of them a Result needs a constructor that also
    /// takes the results array, as ListChildrenCompletedEventArgs has.
    /// </summary>
    public class ValidateExtensionSettingsCompletedEventArgs : AsyncCompletedEventArgs {
        internal ValidateExtensionSettingsCompletedEventArgs(Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}
