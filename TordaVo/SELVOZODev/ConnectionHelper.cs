/*
 * Configures XPO data access against the one SQL Server connection string declared here. Connect
 * installs a process-wide XpoDefault.DataLayer. Its thread-safe variant registers every listed
 * persistent and non-persistent class in a shared metadata dictionary up front. The default
 * variant builds a plain layer that learns classes as they are used. GetConnectionProvider and
 * GetDataLayer build stores or layers from the same string without touching the global defaults.
 * The type arrays are private and are handed to callers only as copies.
 */
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;
using System;

namespace TordaVo.SELVOZODev
{
    public static class ConnectionHelper
    {
        /// <summary>
        /// Every store and layer built by this class uses this one string. The XpoProvider key
        /// selects the SQL Server provider, and integrated security=SSPI logs in with the Windows
        /// identity of the running process, so no credentials appear here.
        /// </summary>
        public const string ConnectionString =
            "XpoProvider=MSSqlServer;data source=DevMachine\\SQLEXPRESS;integrated security=SSPI;initial catalog=StandAlone";

        /// <summary>
        /// Classes that Connect registers in thread-safe mode before building the layer; a
        /// persistent class left out of this list is not pre-registered there, and the
        /// non-thread-safe path never reads this array.
        /// </summary>
        static Type[] persistentTypes = new Type[]
        {
            typeof(HQMS_ResultsBaseData), 
            typeof(HQMS_Customer_1), 
            typeof(HQMS_SalesOrderHeader_1),
            typeof(HQMS_Items_1),
            typeof(HQMS_COATemplateHeader),
            typeof(HQMS_ReportStorage),
            typeof(HZS_HQMS_vw_Report_DocumentAuditData),
            typeof(HQMS_Customer_Item),
            typeof(HQMS_SerialLotAttrib),
            typeof(HQMS_ActionCosts),
            typeof(HQMS_InventoryHoldItem),
            typeof(HQMS_VendorInspection),
            typeof(HQMS_InspectionItems),
            typeof(HQMS_Results),
            typeof(HQMS_Serials_1),
            typeof(HQMS_History_Lots_1),
            typeof(HQMS_DispositionStatus),
            typeof(HQMS_History_Serials_1),
            typeof(HQMS_InspectionTest),
            typeof(HQMS_Action),
            typeof(HQMS_COATemplateCustomer),
            typeof(HQMS_VendorItem),
            typeof(HQMS_Items_Specification_Header),
            typeof(HQMS_ResultsRelatedDocs),
            typeof(HQMS_Location),
            typeof(HQMS_ItemReceipts_ItemSerials_1),
            typeof(HQMS_InventoryHoldHistory),
            typeof(HQMS_ResultsHeader),
            typeof(HQMS_CriteriaItems),
            typeof(HQMS_ItemReceipts_Items_1),
            typeof(HQMS_Items_Spec_Tests),
            typeof(HQMS_History_ItemReceipts_Items_1),
            typeof(HQMS_CriteriaEvaluation),
            typeof(HQMS_History_ItemReceipts_ItemSerials_1),
            typeof(HQMS_BatchTicketWO),
            typeof(HQMS_SerialLotHolds),
            typeof(HQMS_Criteria),
            typeof(HQMS_WorkbenchHeader),
            typeof(HQMS_Failures),
            typeof(HQMS_Appointments),
            typeof(HQMS_ApptResources),
            typeof(HQMS_UserFormSettings),
            typeof(HQMS_COATemplateDetail),
            typeof(HQMS_ApptTaskDependencies),
            typeof(HQMS_ResultsDate),
            typeof(HQMS_Audit_Data),
            typeof(HQMS_WorkOrder_1),
            typeof(HQMS_COAPrintDetail),
            typeof(HQMS_History_SalesOrderHeader_1),
            typeof(HQMS_InspectionOperations),
            typeof(HQMS_Queries),
            typeof(HQMS_CostCodes),
            typeof(HQMS_Tracking),
            typeof(HQMS_CriteriaTest),
            typeof(HQMS_Grading),
            typeof(HQMS_Test),
            typeof(HQMS_UserDashboard),
            typeof(HQMS_AttribDefHeader),
            typeof(HQMS_History_Items_1),
            typeof(HQMS_Chart),
            typeof(HQMS_COAPrintHeader),
            typeof(HQMS_History_ItemReceipts_1),
            typeof(HQMS_Items_Specification_Detail),
            typeof(HQMS_ItemReceipts_1),
            typeof(HQMS_Inspection),
            typeof(HQMS_History_Vendor_1),
            typeof(HQMS_AttribDefDetail),
            typeof(HQMS_History_Operations_1),
            typeof(HQMS_Setup),
            typeof(HQMS_History_Customer_1),
            typeof(HQMS_History_WorkOrder_1),
            typeof(HQMS_WorkOrderItemSerialLot),
            typeof(HQMS_DepartmentUser),
            typeof(HQMS_Department),
            typeof(HQMS_Lots_1),
            typeof(HQMS_COAPrintSelectedSL),
            typeof(HQMS_Operations_1),
            typeof(HQMS_Audit),
            typeof(HQMS_File),
            typeof(HQMS_ControlDocumentTableMap),
            typeof(HQMS_ResultsText),
            typeof(HQMS_COAProcessSelectedSL),
            typeof(HQMS_WorkbenchDetails),
            typeof(HQMS_Vendor_1),
            typeof(HQMS_PurchaseOrder),
            typeof(HQMS_TestPlanHeader),
            typeof(HQMS_RecordLocks),
            typeof(HQMS_Defect),
            typeof(HQMS_SysCodes),
            typeof(HQMS_CriteriaSysCodeReject),
            typeof(HQMS_TestRange),
            typeof(HQMS_COAPrintHeaderImage),
            typeof(HQMS_ResultsHeaderImage),
            typeof(HQMS_ResultsImage),
            typeof(HQMS_COAPrintDetailImage),
            typeof(HQMS_CustomerAddress),
            typeof(HQMS_TestImage),
            typeof(HQMS_COAPrintReferenceList),
            typeof(HQMS_COAPrintHeaderPDF),
            typeof(HQMS_COAPrintHeaderSignature),
            typeof(HQMS_TestSpreadsheet),
            typeof(HQMS_COAPrintSecondaryItem),
            typeof(HQMS_COAPrintSecondaryProcessSL),
            typeof(HQMS_UpgradeLog),
            typeof(HQMS_MapSet),
            typeof(HQMS_MapSetSourceDestination),
            typeof(HQMS_Items_Specification_Approval),
            typeof(HQMS_MailEvent),
            typeof(HQMS_MapSetHeaderField),
            typeof(HQMS_MailEventCC),
            typeof(HQMS_MailEventBCC),
            typeof(HQMS_MailEventTO),
            typeof(HQMS_MailEventAddressList),
            typeof(HQMS_Items_Specification_SalesOrder),
            typeof(HQMS_WorkOrder_MPP_1),
            typeof(HQMS_ServiceRequest),
            typeof(HQMS_ServiceRequestDetail),
            typeof(HQMS_ServiceRequestFile),
            typeof(HQMS_ServiceProvider),
            typeof(HQMS_ServiceProviderExcludedTest_Cust),
            typeof(HQMS_ServiceProviderTest),
            typeof(HQMS_ServiceRequestComment),
            typeof(HQMS_InventoryHold),
            typeof(HQMS_SpecChangeOrder),
            typeof(HQMS_SpecChangeOrderAction),
            typeof(HQMS_SpecChangeOrderError),
            typeof(HQMS_CompanyLocation),
            typeof(HQMS_ResultsStoredCriteria)
        };

        /// <summary>
        /// Registered through CollectClassInfos in thread-safe mode so their class info is in the
        /// dictionary as well; unlike the persistent list, they are not passed to
        /// GetDataStoreSchema.
        /// </summary>
        static Type[] nonPersistentTypes = new Type[]
        {
            typeof(HQMS_BaseEntity)
        };

        /// <summary>
        /// This just returns a copy of the static reference to the persistent types to 
        /// prevent other code from being able to modify the collection because
        /// it is not possible to declare an array as read only. We kind of lose a little of the
        /// efficiency benefits of a static by doing this, but it does not look like there is a
        /// much better choice for us.
        /// </summary>
        public static Type[] GetPersistentTypes()
        {
            // The copy is shallow: callers may reorder or overwrite entries in the returned array
            // without affecting the static list, but the Type objects themselves are shared.
            Type[] result = new Type[persistentTypes.Length];
            Array.Copy(persistentTypes, result, persistentTypes.Length);
            return result;
        }

        /// <summary>
        /// Same copy-on-read pattern as GetPersistentTypes, applied to the non-persistent list, so
        /// the returned array has one entry.
        /// </summary>
        public static Type[] GetNonPersistentTypes()
        {
            Type[] result = new Type[nonPersistentTypes.Length];
            Array.Copy(nonPersistentTypes, result, nonPersistentTypes.Length);
            return result;
        }

        /// <summary>
        /// Set the current connection string & auto create option for your project.  
        /// Required in startup code to use the framework stuff 
        /// </summary>
        /// <param name="autoCreateOption"></param>
        public static void Connect(AutoCreateOption autoCreateOption, bool threadSafe = false)
        {
            // Only this branch passes the type arrays, because a ThreadSafeDataLayer needs its
            // dictionary filled before it is built; the other branch lets XPO add class info
            // lazily.
            if (threadSafe)
            {
                // The store is created separately here because ThreadSafeDataLayer takes an
                // IDataStore, whereas the other branch lets XpoDefault.GetDataLayer create one
                // internally.
                IDataStore provider = XpoDefault.GetConnectionProvider(ConnectionString, autoCreateOption);

                ReflectionDictionary dictionary = new ReflectionDictionary();
                // With AlwaysAllowNulls, columns that XPO generates are nullable; every dictionary
                // built in this class uses the same setting, so both Connect modes and
                // GetDataLayer describe the schema alike.
                dictionary.NullableBehavior = NullableBehavior.AlwaysAllowNulls;
                // Called for its side effect of registering the persistent classes in the
                // dictionary; the returned schema is discarded.
                dictionary.GetDataStoreSchema(persistentTypes);
                dictionary.CollectClassInfos(nonPersistentTypes);
                // Replaces the process-wide default layer; sessions created afterwards without an
                // explicit layer use it.
                XpoDefault.DataLayer = new ThreadSafeDataLayer(dictionary, provider);
            }
            else
            {
                // The dictionary starts empty; XPO adds class info as each type is first used
                // through this layer.
                ReflectionDictionary dictionary = new ReflectionDictionary();
                dictionary.NullableBehavior = NullableBehavior.AlwaysAllowNulls;
                XpoDefault.DataLayer = XpoDefault.GetDataLayer(ConnectionString, dictionary, autoCreateOption);
            }

            // Clearing the default session means code that later reads XpoDefault.Session does not
            // keep using one bound to a previously installed data layer.
            XpoDefault.Session = null;
        }

        /// <summary>
        /// Returns the connection string adapter for your project
        /// </summary>
        /// <param name="autoCreateOption"></param>
        /// <returns></returns>
        public static IDataStore GetConnectionProvider(AutoCreateOption autoCreateOption)
        {
            // Returns only the store: there is no dictionary or layer and no change to XpoDefault,
            // so the caller wraps it in its own data layer.
            return XpoDefault.GetConnectionProvider(ConnectionString, autoCreateOption);
        }

        /// <summary>
        /// Same as the overload above, but XPO also hands back the objects the caller must dispose
        /// when it disconnects.
        /// </summary>
        public static IDataStore GetConnectionProvider(AutoCreateOption autoCreateOption, out IDisposable[] objectsToDisposeOnDisconnect)
        {
            return XpoDefault.GetConnectionProvider(ConnectionString, autoCreateOption, out objectsToDisposeOnDisconnect);
        }

        /// <summary>
        /// Returns the appropiate DataLayer constructed with a connection string and options
        /// </summary>
        /// <param name="autoCreateOption"></param>
        /// <returns></returns>
        public static IDataLayer GetDataLayer(AutoCreateOption autoCreateOption)
        {
            // Builds a new dictionary and layer on every call, with the same settings as the
            // non-thread-safe branch of Connect. It leaves XpoDefault.DataLayer and
            // XpoDefault.Session untouched, so the caller owns the returned layer.
            ReflectionDictionary dictionary = new ReflectionDictionary();
            dictionary.NullableBehavior = NullableBehavior.AlwaysAllowNulls;
            return XpoDefault.GetDataLayer(ConnectionString, dictionary, autoCreateOption);
        }
    }
}
