using System;

namespace Valnoria.LightRidge.BusinessObjects.Utilities
{
    /// <summary>
    /// Each member is a distinct single bit, so codes combine with |. For example, GOOD | TRUSTED
    /// is 0x001002 (4098). Test each bit with &amp; or HasFlag instead of ==.
    /// </summary>
    [Flags]
    public enum ErrorCode
    {
        //Names the data-quality analysis uses: the tag importance (very high .. low) and the
        //source quality (good or bad) that the value validators set, and its four headings
        iNone = NONE,
        iValid = GOOD,
        iNOP = BAD,
        iMiss = VERY_HIGH,
        iNoVal = HIGH,
        iIncon = MEDIUM,
        iDef = LOW,
        Severe = iMiss,
        Bad = iNoVal,
        Poor = iIncon,
        Good = iDef,

        //Data confidence validation status
        OVERRIDED = 0x000001, //1
        
        //Source Quality Codes
        GOOD = 0x000002,   //2
        BAD = 0x000004,    //4
        MEAS_SS = 0x000008, //8
        OTHER_MODES = 0x000010, //16
        
        //Data confidence level
        VERY_HIGH = 0x000020, //32
        HIGH= 0x000040,  //64
        MEDIUM = 0x000080, //128
        LOW = 0x000100, //256
        NONE = 0x000200, //512
        
        READ_ONLY = 0x000400,//1024
        IS_RECORDED = 0x000800, //2048
        
        //Validity status
        TRUSTED = 0x001000, //4096
        TEMPTRUSTED = 0x002000,//8192
        UNCERTAIN = 0x004000,//16384
        
        MEAS_DEVIATION_FLAG = 0x008000, //32768
        SS_DEVIATION_FLAG = 0x010000, //65536
        SCEN_DEVIATION_FLAG = 0x020000, //131072
        OTHER_MODES_DEVIATION_FLAG = 0x040000, //262144
        USER_SUPPLIED = 0x080000, //524288

        MEAS_BACK_COLOR = 0x100000, //1048576

        EVV_COLOR = 0x200000, //2097152

        //Names the state colouring of BELLATORApp uses: no flag, or the flags above
        NOERROR = 0,
        Default = NOERROR,
        TrustedState = TRUSTED,
        SuspectState = UNCERTAIN,
        ReadOnly = READ_ONLY,
        Tracked = IS_RECORDED,
        HighDCLOverridenState = OVERRIDED | HIGH,
        MediumDCLOverridenState = OVERRIDED | MEDIUM,
        LowDCLOverridenState = OVERRIDED | LOW,

        BackCalculated = 0x400000, //4194304
        PredictedState = 0x800000, //8388608
        Test = 0x1000000, //16777216

        //One code at a time: reference deviation by mode, or DH/DF tag importance with data quality
        DERIVED_HIGH = 0x2000000,
        METRIC_HIGH = 0x4000000,
        COSTMETRIC_HIGH = 0x6000000,
        GENERAL_HIGH = 0x8000000,
        TAG_IMPORTANCE_DH_CRITICAL_DQ_INTERPOLATED = 0xA000000,
        TAG_IMPORTANCE_DH_CRITICAL_DQ_GOOD = 0xC000000,
        TAG_IMPORTANCE_DH_IMPORTANT_DQ_INTERPOLATED = 0xE000000,
        TAG_IMPORTANCE_DH_IMPORTANT_DQ_GOOD = 0x10000000,
        TAG_IMPORTANCE_DH_OPTIONAL_DQ_INTERPOLATED = 0x12000000,
        TAG_IMPORTANCE_DH_OPTIONAL_DQ_GOOD = 0x14000000,
        TAG_IMPORTANCE_DF_CRITICAL_DQ_INTERPOLATED = 0x16000000,
        TAG_IMPORTANCE_DF_CRITICAL_DQ_GOOD = 0x18000000,

        //Names the input/output grids use for the validity status an override sets
        TEMP_TRUSTED = TEMPTRUSTED,
        ErrorOverrideDataUncertain = UNCERTAIN,
        ErrorOverrideDataTrustedInput = TRUSTED,
        ErrorOverrideDataInputTemporary = TEMPTRUSTED,
        VALIDATION_UNCERTAIN = UNCERTAIN,
        VALIDATION_TRUSTED = TRUSTED,
        VALIDATION_TEMPTRUSTED = TEMPTRUSTED,
        ER_CAL_IO_U = UNCERTAIN,
        ER_CAL_IO_T = TRUSTED,
        ER_CAL_IO_T_TEMP = TEMPTRUSTED,
        //Names the grouped views' trust menus use for the validity status: uncertain, trusted, temporarily trusted
        UNCERTAIN_INPUT = UNCERTAIN, TRUSTED_INPUT = TRUSTED, TEMP_TRUSTED_INPUT = TEMPTRUSTED,
        Uncertain_Input = UNCERTAIN, Trusted_Input = TRUSTED, Trusted_Temp = TEMPTRUSTED,
        PRE_OVERRIDE_TRUSTED = UNCERTAIN, POST_OVERRIDE_TRUSTED = TRUSTED, RECON_OVERRIDE_TRUSTED = TEMPTRUSTED,
        StaleFail = TRUSTED, ConflictFail = TEMPTRUSTED
    }
}
