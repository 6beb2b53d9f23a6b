/*
 * Builds DQDetails results for a site component, a master component, a level with the levels below
 * it, or a component type, and turns a result's ImageSummary into an embedded JPEG.
 * InterpretSiteComponentDQWithTag is the base step. It reads the component's mappings from the
 * static BELLATORModel caches, turns each mapped value's ErrCode bits into at most one DQDetail,
 * and keeps the worst summary met, ranked eNOP, eHIGH, eNORM, eLOW, eGOOD, eNONE. The other
 * Interpret methods call it for each selected component, either directly or through the
 * master-component overload. They keep the worst child summary with its ForeColor, copy per-type
 * point counts in through UpdatePointsTagWise, and finish with CalculatePercentageOfGood.
 * GetDQRangeImageIndex and then GetDQRangeImage turn a summary into a picture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

using Valnoria.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects;
using Valnoria.LightRidge.BusinessObjects.Utilities;
using Valnoria.LightRidge.DataQualityConfiguration;


namespace Valnoria.LightRidge.PEAdvisor
{
    /// <summary>
    /// Every member works on static state, so results depend only on the BELLATORModel caches and
    /// on the app object held in _bellatorApp; creating an instance only refreshes that field.
    /// </summary>
    public class AnalyzeDataQuality
    {
        /// <summary>
        /// Read when the type is initialised, from the AppDomain slot named "AppObject"; the as
        /// cast leaves it null if the slot is empty or holds another type. InterpretLevelDQWithTag
        /// dereferences it to load level links, so the app object must be stored in that slot
        /// before that call.
        /// </summary>
        private static BELLATORApp _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
        /// <summary>
        /// Scratch value shared by all calls: each colour lookup writes the code it passes to
        /// ColourCodes.GetColorObject here first, so it holds whatever code was looked up last by
        /// any method.
        /// </summary>
        private static ErrorCode ErrorCodeEnum = ErrorCode.iNone;

        /// <summary>
        /// Re-reads the same AppDomain slot, so constructing an instance replaces the static
        /// _bellatorApp for every caller, with null if the slot no longer holds the app object.
        /// </summary>
        public AnalyzeDataQuality()
        {
            _bellatorApp = AppDomain.CurrentDomain.GetData("AppObject") as BELLATORApp;
        }

        /// <summary>
        /// Maps a summary to the index string GetDQRangeImage expects: eNOP gives "5", eHIGH "1"
        /// and eGOOD "3". Every other value, including eNONE, eNORM and eLOW, falls to "0". No
        /// input produces "2", though GetDQRangeImage accepts it.
        /// </summary>
        public static string GetDQRangeImageIndex(ImageToApply enImageToApply)
        {
            string sIndex = "";

            switch (enImageToApply)
            {
                case ImageToApply.eNOP:
                    sIndex = "5";
                    break;
                case ImageToApply.eHIGH:
                    sIndex = "1";
                    break;
                case ImageToApply.eGOOD:
                    sIndex = "3";
                    break;
                default:
                    sIndex = "0";
                    break;
            }
            return sIndex;
        }

        /// <summary>
        /// Loads one JPEG embedded in the assembly that defines PEMainWindow, chosen by the index
        /// string: "5" BAD, "1" HIGH, "3" GOOD, and "2" or "0" NONE. Any other string, null
        /// included, goes to the default branch and returns null.
        /// </summary>
        public static Image GetDQRangeImage(string sImageIndex)
        {
            Image throwImage = null;

            // Type.GetType with only a full type name searches the calling assembly and the core
            // library, so PEMainWindow has to be defined in this same assembly for the lookup to
            // resolve.
            Assembly assembly = Assembly.GetAssembly(Type.GetType("Valnoria.LightRidge.PEAdvisor.PEMainWindow"));            

            // The NONE stream is opened before the switch because the "2" and "0" cases read it
            // directly, while the other cases replace it with their own resource.
            Stream strm = assembly.GetManifestResourceStream("Valnoria.LightRidge.PEAdvisor.NONE.jpg"); 
           
            switch (sImageIndex)
            {
                case "5":
                    strm = assembly.GetManifestResourceStream("Valnoria.LightRidge.PEAdvisor.BAD.jpg");
                    throwImage = System.Drawing.Image.FromStream(strm);
                    break;
                case "1":
                    strm = assembly.GetManifestResourceStream("Valnoria.LightRidge.PEAdvisor.HIGH.jpg");
                    throwImage = System.Drawing.Image.FromStream(strm);
                    break;
                case "2":
                    throwImage = System.Drawing.Image.FromStream(strm);
                    break;
                case "3":
                    strm = assembly.GetManifestResourceStream("Valnoria.LightRidge.PEAdvisor.GOOD.jpg");
                    throwImage = System.Drawing.Image.FromStream(strm);
                    break;
                case "0":
                    throwImage = System.Drawing.Image.FromStream(strm);
                    break;
                // An unknown index leaves throwImage null, so the closing step below closes the
                // NONE stream opened above.
                default:
                    break;
            }

            ///close the stream in case if its there
            if (strm != null && throwImage == null)
            {
                // The stream is closed only when no image was read from it; an image needs its stream open for its lifetime.
                strm.Close();
                strm = null;
            }

            // Callers receive null for an unmatched index and must handle it before drawing.
            return throwImage;
        }

        /// <summary>
        /// InterpretSiteComponentDQWithTag: Interprets Percentage of Good DQ for SiteComponent for all its taggs:
        /// </summary>
        /// <param name="sSiteComponentID"></param>
        /// <returns></returns>
        public static DQDetails InterpretSiteComponentDQWithTag(string sSiteComponentID)
        {
            // Produces one DQDetails for a site component. It holds at most one DQDetail per
            // mapping, each with Total "1" and GoodPoint "1" or "0", plus the worst ImageSummary
            // met and the ForeColor of the code that set it. Percent is then filled from those
            // details, so each type's percentage is its good mappings over all its mappings.
            // Example: mappings giving iMiss good, iMiss bad and iDef good yield iMiss 50 and iDef
            // 100, "..." for iNoVal and iIncon, and ImageSummary eNOP.
            DQDetails DQsObj = new DQDetails();
            
            BELLATORSiteComponentPropertyValue PropertyValueObj;
            BELLATORSiteGroupPropertyQualifierValue SiteGroupPropFracValObj;
            
            Hashtable htPercentage = new Hashtable();
            Hashtable htImageSummary = new Hashtable();
            // A float count of the mappings; only whether it is above zero is used, to skip the
            // loop when there are none.
            float iMappingCounter = 0;

            //
            // We create full DQ object with given values, Set eNONE imagetype
            // Create linking for the given component
            // if mapping is blank then retrun given values
            // if mapping is > 0 then loop through
            //
            DQsObj.ImageSummary = ImageToApply.eNONE;
            BELLATORHistPropCompPropMappings HSMappings = new BELLATORHistPropCompPropMappings();
            // The mappings are read from the shared BELLATORModel cache, so results follow whatever
            // that cache holds when this is called.
            HSMappings = BELLATORModel.HistPropMaps.FilterBySiteComponentID(sSiteComponentID);
            iMappingCounter = HSMappings.Count;
            
            // The summary starts at eNONE and no later step lowers it. eNONE stays only if no
            // mapping produces a detail. With no mappings at all, the result has no details, and
            // all four percentages become "..." because every total is zero.
            if (iMappingCounter > 0)
            {
                /// 
                /// Loop through Mappings 
                ///
                foreach (BELLATORHistPropCompPropMapping HSMObj in HSMappings)
                {
                    // A null ID becomes an empty string that is still passed to its lookup, so a
                    // mapping can carry just one of the two value IDs and let the other lookup
                    // return nothing.
                    string sHistPropID = HSMObj.HistPropID == null ? "" : HSMObj.HistPropID.ToString();
                    string sSiteComponentPropValID = HSMObj.SiteComponentPropValID == null ? "" : HSMObj.SiteComponentPropValID.ToString();
                    string sGroupPropertyValID = HSMObj.GroupPropertyValID == null ? "" : HSMObj.GroupPropertyValID.ToString();
                    // Both lookups run for every mapping, but the site component property value
                    // takes precedence. The group qualifier value is examined only when the
                    // property lookup returns null. A mapping where both are null adds no detail.
                    PropertyValueObj = BELLATORModel.PropertyValuesObj.FindBySiteComponentPropID(sSiteComponentPropValID);
                    SiteGroupPropFracValObj = BELLATORModel.SiteGroupPropertyQualifierValuesObj.GetSiteCompGroupPropFracValFromID(sGroupPropertyValID);
                    // Each matching check below replaces DQ, so for one mapping only the last
                    // matching check's detail survives. Every bad check that matches can still
                    // raise ImageSummary before DQ is replaced.
                    DQDetail DQ = null;

                    if (PropertyValueObj != null)
                    {
                        /// iMiss doest have Good Point
                        /// hack for today.
                        /// in real life this is from hardcoded values that user has to give in upper parameters
                        if (((((int)PropertyValueObj.ErrCode) & ((int)ErrorCode.iMiss | (int)ErrorCode.iValid)) == ((int)ErrorCode.iMiss | (int)ErrorCode.iValid)))
                        {
                            // ErrCode is treated as bit flags. A check matches only when both of
                            // its bits are set, so iMiss alone or iValid alone matches nothing. A
                            // good-point check sets no summary yet; that happens once all checks
                            // have run and the final DQ is known.
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iMiss.ToString();
                            DQ.GoodPoint = "1";
                        }

                        // iMiss with iNOP is the top of the order, so it sets eNOP and its colour
                        // without looking at the current summary.
                        if (((((int)PropertyValueObj.ErrCode) & ((int)ErrorCode.iMiss | (int)ErrorCode.iNOP)) == ((int)ErrorCode.iMiss | (int)ErrorCode.iNOP)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iMiss.ToString();
                            DQ.GoodPoint = "0";
                            DQsObj.ImageSummary = ImageToApply.eNOP;
                            // ForeColor is taken from the container that
                            // ColourCodes.GetColorObject returns for the combined iMiss and iNOP
                            // code.
                            ColourCodesContainer cls = new ColourCodesContainer();
                            ErrorCodeEnum = ((ErrorCode.iMiss | ErrorCode.iNOP));
                            ColourCodes clrCodes = new ColourCodes();
                            cls = clrCodes.GetColorObject(ErrorCodeEnum);

                            DQsObj.ForeColor = cls.ForeColor;
                        }

                        /// iNoVal doest have Good Point
                        /// hack for today
                        /// in real life this is from hardcoded values that user has to give in upper parameters
                        if (((((int)PropertyValueObj.ErrCode) & ((int)ErrorCode.iNoVal | (int)ErrorCode.iValid)) == ((int)ErrorCode.iNoVal | (int)ErrorCode.iValid)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iNoVal.ToString();
                            DQ.GoodPoint = "1";
                        }

                        if (((((int)PropertyValueObj.ErrCode) & ((int)ErrorCode.iNoVal | (int)ErrorCode.iNOP)) == ((int)ErrorCode.iNoVal | (int)ErrorCode.iNOP)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iNoVal.ToString();
                            DQ.GoodPoint = "0";
                            // eHIGH is applied only below eNOP, so an eNOP set by this or an
                            // earlier mapping keeps both the summary and its colour.
                            if (DQsObj.ImageSummary != ImageToApply.eNOP)
                            {
                                DQsObj.ImageSummary = ImageToApply.eHIGH;
                                ColourCodesContainer cls = new ColourCodesContainer();
                                ErrorCodeEnum = ((ErrorCode.iNoVal | ErrorCode.iNOP));
                                ColourCodes clrCodes = new ColourCodes();
                                cls = clrCodes.GetColorObject(ErrorCodeEnum);

                                DQsObj.ForeColor = cls.ForeColor;
                            }
                        }

                        /// iIncon doest have Good Point
                        /// hack for today
                        /// in real life this is from hardcoded values that user has to give in upper parameters
                        if (((((int)PropertyValueObj.ErrCode) & ((int)ErrorCode.iIncon | (int)ErrorCode.iValid)) == ((int)ErrorCode.iIncon | (int)ErrorCode.iValid)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iIncon.ToString();
                            DQ.GoodPoint = "1";
                        }

                        if (((((int)PropertyValueObj.ErrCode) & ((int)ErrorCode.iIncon | (int)ErrorCode.iNOP)) == ((int)ErrorCode.iIncon | (int)ErrorCode.iNOP)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iIncon.ToString();
                            DQ.GoodPoint = "0";
                            // eNORM is applied only when neither eNOP nor eHIGH has been set by
                            // this or an earlier mapping.
                            if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH)
                            {
                                DQsObj.ImageSummary = ImageToApply.eNORM;
                                ColourCodesContainer cls = new ColourCodesContainer();
                                ErrorCodeEnum = ((ErrorCode.iIncon | ErrorCode.iNOP));
                                ColourCodes clrCodes = new ColourCodes();
                                cls = clrCodes.GetColorObject(ErrorCodeEnum);

                                DQsObj.ForeColor = cls.ForeColor;
                            }
                        }

                        /// iDef doest have Good Point
                        /// hack for today
                        /// in real life this is from hardcoded values that user has to give in upper parameters
                        if (((((int)PropertyValueObj.ErrCode) & ((int)ErrorCode.iDef | (int)ErrorCode.iValid)) == ((int)ErrorCode.iDef | (int)ErrorCode.iValid)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iDef.ToString();
                            DQ.GoodPoint = "1";
                        }

                        if (((((int)PropertyValueObj.ErrCode) & ((int)ErrorCode.iDef | (int)ErrorCode.iNOP)) == ((int)ErrorCode.iDef | (int)ErrorCode.iNOP)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iDef.ToString();
                            DQ.GoodPoint = "0";
                            // eLOW is the lowest bad level and yields to eNOP, eHIGH and eNORM,
                            // whichever mapping set them.
                            if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH && DQsObj.ImageSummary != ImageToApply.eNORM)
                            {
                                DQsObj.ImageSummary = ImageToApply.eLOW;
                                ColourCodesContainer cls = new ColourCodesContainer();
                                ErrorCodeEnum = ((ErrorCode.iDef | ErrorCode.iNOP));
                                ColourCodes clrCodes = new ColourCodes();
                                cls = clrCodes.GetColorObject(ErrorCodeEnum);

                                DQsObj.ForeColor = cls.ForeColor;
                            }
                        }

                        // Trace: an ErrCode holding iMiss, iValid, iDef and iNOP matches the iMiss
                        // good check and then the iDef bad check. DQ ends as an iDef detail with
                        // GoodPoint "0", and ImageSummary rises to eLOW unless it is already
                        // higher. No iMiss detail is added for this mapping.
                        if (DQ != null)
                        {
                            //check if its good point
                            if (DQ.GoodPoint == "1")
                            {
                                // A good detail can only turn eNONE into eGOOD; once any bad level
                                // is set, later good mappings leave both summary and colour alone.
                                // The colour comes from iValid on its own.
                                if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH && DQsObj.ImageSummary != ImageToApply.eNORM && DQsObj.ImageSummary != ImageToApply.eLOW)
                                {
                                    DQsObj.ImageSummary = ImageToApply.eGOOD;
                                    ColourCodesContainer cls = new ColourCodesContainer();
                                    ErrorCodeEnum = ((ErrorCode.iValid));
                                    ColourCodes clrCodes = new ColourCodes();
                                    cls = clrCodes.GetColorObject(ErrorCodeEnum);

                                    DQsObj.ForeColor = cls.ForeColor;
                                }

                            }
                            // Good and bad details are both added. Their Total and GoodPoint
                            // strings are what CalculatePercentageOfGood later sums.
                            DQsObj.Add(DQ);
                        }

                        
                    }
                    else if (SiteGroupPropFracValObj != null)
                    {
                        /// iMiss doest have Good Point
                        /// hack for today.
                        /// in real life this is from hardcoded values that user has to give in upper parameters
                        if (((((int)SiteGroupPropFracValObj.ErrCode) & ((int)ErrorCode.iMiss | (int)ErrorCode.iValid)) == ((int)ErrorCode.iMiss | (int)ErrorCode.iValid)))
                        {
                            // This branch repeats the property value checks on the group qualifier
                            // value's ErrCode, with the same order, overwrite rule and summary
                            // levels. It is reached only when no property value was found for the
                            // mapping.
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iMiss.ToString();
                            DQ.GoodPoint = "1";
                        }

                        // As in the property branch, iMiss with iNOP sets eNOP and its colour
                        // unconditionally.
                        if (((((int)SiteGroupPropFracValObj.ErrCode) & ((int)ErrorCode.iMiss | (int)ErrorCode.iNOP)) == ((int)ErrorCode.iMiss | (int)ErrorCode.iNOP)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iMiss.ToString();
                            DQ.GoodPoint = "0";
                            DQsObj.ImageSummary = ImageToApply.eNOP;
                            ColourCodesContainer cls = new ColourCodesContainer();
                            ErrorCodeEnum = ((ErrorCode.iMiss | ErrorCode.iNOP));
                            ColourCodes clrCodes = new ColourCodes();
                            cls = clrCodes.GetColorObject(ErrorCodeEnum);

                            DQsObj.ForeColor = cls.ForeColor;
                        }

                        /// iNoVal doest have Good Point
                        /// hack for today
                        /// in real life this is from hardcoded values that user has to give in upper parameters
                        if (((((int)SiteGroupPropFracValObj.ErrCode) & ((int)ErrorCode.iNoVal | (int)ErrorCode.iValid)) == ((int)ErrorCode.iNoVal | (int)ErrorCode.iValid)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iNoVal.ToString();
                            DQ.GoodPoint = "1";
                        }

                        // eHIGH only when no eNOP is set yet, matching the property branch.
                        if (((((int)SiteGroupPropFracValObj.ErrCode) & ((int)ErrorCode.iNoVal | (int)ErrorCode.iNOP)) == ((int)ErrorCode.iNoVal | (int)ErrorCode.iNOP)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iNoVal.ToString();
                            DQ.GoodPoint = "0";
                            if (DQsObj.ImageSummary != ImageToApply.eNOP)
                            {
                                DQsObj.ImageSummary = ImageToApply.eHIGH;
                                ColourCodesContainer cls = new ColourCodesContainer();
                                ErrorCodeEnum = ((ErrorCode.iNoVal | ErrorCode.iNOP));
                                ColourCodes clrCodes = new ColourCodes();
                                cls = clrCodes.GetColorObject(ErrorCodeEnum);

                                DQsObj.ForeColor = cls.ForeColor;
                            }
                        }

                        /// iIncon doest have Good Point
                        /// hack for today
                        /// in real life this is from hardcoded values that user has to give in upper parameters
                        if (((((int)SiteGroupPropFracValObj.ErrCode) & ((int)ErrorCode.iIncon | (int)ErrorCode.iValid)) == ((int)ErrorCode.iIncon | (int)ErrorCode.iValid)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iIncon.ToString();
                            DQ.GoodPoint = "1";
                        }

                        if (((((int)SiteGroupPropFracValObj.ErrCode) & ((int)ErrorCode.iIncon | (int)ErrorCode.iNOP)) == ((int)ErrorCode.iIncon | (int)ErrorCode.iNOP)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iIncon.ToString();
                            DQ.GoodPoint = "0";
                            if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH)
                            {
                                DQsObj.ImageSummary = ImageToApply.eNORM;
                                ColourCodesContainer cls = new ColourCodesContainer();
                                ErrorCodeEnum = ((ErrorCode.iIncon | ErrorCode.iNOP));
                                ColourCodes clrCodes = new ColourCodes();
                                cls = clrCodes.GetColorObject(ErrorCodeEnum);

                                DQsObj.ForeColor = cls.ForeColor;
                            }
                        }

                        /// iDef doest have Good Point
                        /// hack for today
                        /// in real life this is from hardcoded values that user has to give in upper parameters
                        if (((((int)SiteGroupPropFracValObj.ErrCode) & ((int)ErrorCode.iDef | (int)ErrorCode.iValid)) == ((int)ErrorCode.iDef | (int)ErrorCode.iValid)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iDef.ToString();
                            DQ.GoodPoint = "1";
                        }

                        if (((((int)SiteGroupPropFracValObj.ErrCode) & ((int)ErrorCode.iDef | (int)ErrorCode.iNOP)) == ((int)ErrorCode.iDef | (int)ErrorCode.iNOP)))
                        {
                            DQ = new DQDetail();
                            DQ.Total = "1";
                            DQ.Type = ErrorCode.iDef.ToString();
                            DQ.GoodPoint = "0";
                            if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH && DQsObj.ImageSummary != ImageToApply.eNORM)
                            {
                                DQsObj.ImageSummary = ImageToApply.eLOW;
                                ColourCodesContainer cls = new ColourCodesContainer();
                                ErrorCodeEnum = ((ErrorCode.iDef | ErrorCode.iNOP));
                                ColourCodes clrCodes = new ColourCodes();
                                cls = clrCodes.GetColorObject(ErrorCodeEnum);

                                DQsObj.ForeColor = cls.ForeColor;
                            }
                        }

                        // Same rule as the property branch: only the last matching check's detail
                        // is added, and a good detail can only move eNONE to eGOOD.
                        if (DQ != null)
                        {
                            //check if its good point
                            if (DQ.GoodPoint == "1")
                            {
                                if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH && DQsObj.ImageSummary != ImageToApply.eNORM && DQsObj.ImageSummary != ImageToApply.eLOW)
                                {
                                    DQsObj.ImageSummary = ImageToApply.eGOOD;
                                    ColourCodesContainer cls = new ColourCodesContainer();
                                    ErrorCodeEnum = ((ErrorCode.iValid));
                                    ColourCodes clrCodes = new ColourCodes();
                                    cls = clrCodes.GetColorObject(ErrorCodeEnum);

                                    DQsObj.ForeColor = cls.ForeColor;
                                }

                            }
                            DQsObj.Add(DQ);
                        }
                    }                        
                }

            } //End Checking if Mapping available
           
            // Percent is computed from the details just added; any type with no detail gets "..."
            // instead of a number.
            htPercentage = CalculatePercentageOfGood(DQsObj);
            DQsObj.Percent = htPercentage;

            // CalculateImageSummary receives an empty table here. It fills all four keys with
            // false, except the one matching the current summary; for eGOOD or eNONE all four stay
            // false.
            CalculateImageSummary(DQsObj, htImageSummary);

            // The checks run from the least to the most severe key so that a later true wins. With
            // at most one key true, this sets the same summary CalculateImageSummary read.
            // ForeColor keeps the value set in the loop.
            if (htImageSummary.ContainsValue(true))
            {
                // The bool casts succeed because CalculateImageSummary has just added all four
                // keys with bool values.
                if ((bool)htImageSummary[ErrorCode.iDef.ToString()])
                    DQsObj.ImageSummary = ImageToApply.eLOW;
                if ((bool)htImageSummary[ErrorCode.iIncon.ToString()])
                    DQsObj.ImageSummary = ImageToApply.eNORM;
                if ((bool)htImageSummary[ErrorCode.iNoVal.ToString()])
                    DQsObj.ImageSummary = ImageToApply.eHIGH;
                // iMiss is checked last, so it takes precedence over every other key.
                if ((bool)htImageSummary[ErrorCode.iMiss.ToString()])
                    DQsObj.ImageSummary = ImageToApply.eNOP;
            }
            
            return DQsObj;
        }


        /// <summary>
        /// InterpretMasterComponentDQWithTag: Interprets Percentage of Good DQ for MasterCompponent for all its taggs:
        /// </summary>
        /// <param name="sMasterComponentTypeID"></param>
        /// <returns></returns>
        public static DQDetails InterpretMasterComponentDQWithTag(string sMasterComponentTypeID)
        {
            // Combines the results of every site component that the cache links to this master
            // component ID. The worst child ImageSummary wins, together with the ForeColor of the
            // child that set it. Each child's per-type points are copied in as four details, and
            // Percent is computed over those copied details.
            Hashtable htPercentage = new Hashtable();
            Hashtable htImageSummary = new Hashtable();
            DQDetails DQsObj = new DQDetails();
            DQDetails sSiteComponentDQsObj = new DQDetails();

            // The filter reads the static BELLATORModel cache. With no matching site component,
            // the result is eNONE with "..." for every percentage.
            BELLATORSiteComponents SiteComponentsObj = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sMasterComponentTypeID);
            DQsObj.ImageSummary = ImageToApply.eNONE;

            foreach (BELLATORSiteComponent siteComponentObj in SiteComponentsObj)
            {                
                // A null SiteComponentID is passed on as an empty string.
                string sSiteComponentID = siteComponentObj.SiteComponentID == null ? "" : siteComponentObj.SiteComponentID.ToString();
                sSiteComponentDQsObj = InterpretSiteComponentDQWithTag(sSiteComponentID);
                // This block and the four after it keep the worst summary across children. Each
                // fires only when the current value ranks no higher than the child's, so an eNONE
                // child changes nothing and on a tie the later child's colour wins. Example:
                // children eGOOD, eLOW, eGOOD end as eLOW with the eLOW child's colour.
                if (sSiteComponentDQsObj.ImageSummary == ImageToApply.eNOP)
                {
                    DQsObj.ImageSummary = sSiteComponentDQsObj.ImageSummary;
                    DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                }

                // eHIGH replaces anything but eNOP, including an earlier eHIGH, so the colour
                // follows the last eHIGH child.
                if (DQsObj.ImageSummary != ImageToApply.eNOP && sSiteComponentDQsObj.ImageSummary == ImageToApply.eHIGH) 
                {
                    DQsObj.ImageSummary = ImageToApply.eHIGH;
                    DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                }

                if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH 
                    && sSiteComponentDQsObj.ImageSummary == ImageToApply.eNORM) 
                {
                    DQsObj.ImageSummary = ImageToApply.eNORM;
                    DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                }

                if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH 
                    && DQsObj.ImageSummary != ImageToApply.eNORM && sSiteComponentDQsObj.ImageSummary == ImageToApply.eLOW) 
                {
                    DQsObj.ImageSummary = ImageToApply.eLOW;
                    DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                }

                // eGOOD is taken only while the result is still eNONE or eGOOD.
                if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH 
                    && DQsObj.ImageSummary != ImageToApply.eNORM && DQsObj.ImageSummary != ImageToApply.eLOW 
                    && sSiteComponentDQsObj.ImageSummary == ImageToApply.eGOOD) 
                {
                    DQsObj.ImageSummary = sSiteComponentDQsObj.ImageSummary ; 
                    DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                }


                // Each child with at least one detail adds exactly four details here, one per
                // type, even for types it had none of.
                UpdatePointsTagWise(sSiteComponentDQsObj, DQsObj);

            }



            // Percent sums the copied good and total counts per type across all children.
            htPercentage = CalculatePercentageOfGood(DQsObj);
            DQsObj.Percent = htPercentage;

            return DQsObj;
        }

        /// <summary>
        /// Depth-first walk that adds sLevelID, then every level below it, through links whose
        /// ParentID equals the current ID. Example: links A to B, B to C and A to D, enumerated in
        /// that order, give A, B, C, D when started at A. The caller's list is only appended to. A
        /// level reachable through two parents is added twice, and the recursion ends only if the
        /// links contain no cycle.
        /// </summary>
        public static void PopulateLevelAndChildLevelIDs(List<string> levelIDs, string sLevelID, BELLATORLevelLinks levelLinks)
        {            
            levelIDs.Add(sLevelID);
            
            // Every call scans the whole link collection, so the walk costs one full scan for each
            // level visited.
            foreach(BELLATORLevelLink levellink in levelLinks)
            {
                if (levellink.ParentID == sLevelID)
                {
                    // ParentID is compared to sLevelID as a string, so IDs must match in exact
                    // text.
                    PopulateLevelAndChildLevelIDs(levelIDs, levellink.ChildID, levelLinks);
                }
            }
        }

        /// <summary>
        /// InterpretLevelDQWithTag: Interprets Percentage of Good DQ for a Level and its child levels for all taggs of their components:
        /// </summary>
        /// <param name="sLevelID"></param>
        /// <returns></returns>
        public static DQDetails InterpretLevelDQWithTag(string sLevelID)
        {
            // Combines the results of every site component whose PlantUnit is the given level or
            // any level below it. It uses the same worst-summary and point-copy rules as the
            // master-component overloads.
            BELLATORLevel level = BELLATORModel.ChildModel.Levels.getLevelByLevelID(sLevelID);

            List<String> levelIDs = new List<string>();
            BELLATORLevelLinks levelLinks = new BELLATORLevelLinks();
            // Level links are loaded on every call into a new collection through _bellatorApp's
            // DBManagerObj, not from the BELLATORModel caches, so the app object must be set
            // first.
            _bellatorApp.DBManagerObj.PopulateCollection(levelLinks);
            // levelIDs must be complete before the component loop below, which filters on it.
            PopulateLevelAndChildLevelIDs(levelIDs, sLevelID, levelLinks);
                      
            Hashtable htPercentage = new Hashtable();
            Hashtable htImageSummary = new Hashtable();
            DQDetails DQsObj = new DQDetails();
            DQDetails sSiteComponentDQsObj = new DQDetails();
                        
            DQsObj.ImageSummary = ImageToApply.eNONE;

            // Every site component in the cache is scanned, and the level filter is applied to
            // each one in turn.
            foreach (BELLATORSiteComponent siteComponentObj in BELLATORModel.SiteComponentsObj)
            {
                //get the level to which this component links to from our descending levels list that we received earlier.
                string sPlantUnitID = siteComponentObj.PlantUnit == null ? "" : siteComponentObj.PlantUnit.ToString();
                // PlantUnit is compared as text. A null PlantUnit becomes an empty string and
                // matches only if an empty ID was collected.
                if (levelIDs.Contains(sPlantUnitID))
                {
                    string sSiteComponentID = siteComponentObj.SiteComponentID == null ? "" : siteComponentObj.SiteComponentID.ToString();
                    sSiteComponentDQsObj = InterpretSiteComponentDQWithTag(sSiteComponentID);
                    // Same worst-wins merge as in the master-component overload; on a tie the
                    // later component's colour is kept.
                    if (sSiteComponentDQsObj.ImageSummary == ImageToApply.eNOP)
                    {
                        DQsObj.ImageSummary = sSiteComponentDQsObj.ImageSummary;
                        DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                    }

                    if (DQsObj.ImageSummary != ImageToApply.eNOP && sSiteComponentDQsObj.ImageSummary == ImageToApply.eHIGH)
                    {
                        DQsObj.ImageSummary = ImageToApply.eHIGH;
                        DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                    }

                    if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH
                        && sSiteComponentDQsObj.ImageSummary == ImageToApply.eNORM)
                    {
                        DQsObj.ImageSummary = ImageToApply.eNORM;
                        DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                    }

                    if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH
                        && DQsObj.ImageSummary != ImageToApply.eNORM && sSiteComponentDQsObj.ImageSummary == ImageToApply.eLOW)
                    {
                        DQsObj.ImageSummary = ImageToApply.eLOW;
                        DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                    }

                    if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH
                        && DQsObj.ImageSummary != ImageToApply.eNORM && DQsObj.ImageSummary != ImageToApply.eLOW
                        && sSiteComponentDQsObj.ImageSummary == ImageToApply.eGOOD)
                    {
                        DQsObj.ImageSummary = sSiteComponentDQsObj.ImageSummary;
                        DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                    }


                    // Each matching component with details adds four per-type details to the level
                    // result.
                    UpdatePointsTagWise(sSiteComponentDQsObj, DQsObj);
                }

            }



            htPercentage = CalculatePercentageOfGood(DQsObj);
            DQsObj.Percent = htPercentage;

            return DQsObj;
        }

        /// <summary>
        /// InterpretMasterComponentDQWithTag: Interprets Percentage of Good DQ for MasterCompponent for all its taggs:
        /// </summary>
        /// <param name="sMasterComponentTypeID"></param>
        /// <param name="sLevelID"></param>
        /// <returns></returns>
        public static DQDetails InterpretMasterComponentDQWithTag(string sMasterComponentTypeID, string sLevelID)
        {
            // Works like the one-argument overload but keeps only components whose PlantUnit
            // equals sLevelID exactly. Unlike InterpretLevelDQWithTag, components on levels below
            // sLevelID are not included.
            Hashtable htPercentage = new Hashtable();
            Hashtable htImageSummary = new Hashtable();
            DQDetails DQsObj = new DQDetails();
            DQDetails sSiteComponentDQsObj = new DQDetails();

            DQsObj.ImageSummary = ImageToApply.eNONE;
            BELLATORSiteComponents SiteComponentsObj = BELLATORModel.SiteComponentsObj.FilterSiteComponentsByMasterComponentID(sMasterComponentTypeID);

            foreach (BELLATORSiteComponent siteComponentObj in SiteComponentsObj)
            {
                string sPlantUnitID = siteComponentObj.PlantUnit == null ? "" : siteComponentObj.PlantUnit.ToString();
                // A null PlantUnit becomes an empty string, so such a component is kept only when
                // sLevelID is itself empty.
                if (sLevelID == sPlantUnitID)
                {
                    string sSiteComponentID = siteComponentObj.SiteComponentID == null ? "" : siteComponentObj.SiteComponentID.ToString();
                    sSiteComponentDQsObj = InterpretSiteComponentDQWithTag(sSiteComponentID);
                    // Same worst-wins merge as the other aggregate methods, with the later child's
                    // colour on a tie.
                    if (sSiteComponentDQsObj.ImageSummary == ImageToApply.eNOP)
                    {
                        DQsObj.ImageSummary = sSiteComponentDQsObj.ImageSummary;
                        DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                    }

                    if (DQsObj.ImageSummary != ImageToApply.eNOP && sSiteComponentDQsObj.ImageSummary == ImageToApply.eHIGH)
                    {
                        DQsObj.ImageSummary = ImageToApply.eHIGH;
                        DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                    }

                    if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH
                        && sSiteComponentDQsObj.ImageSummary == ImageToApply.eNORM)
                    {
                        DQsObj.ImageSummary = ImageToApply.eNORM;
                        DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                    }

                    if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH
                        && DQsObj.ImageSummary != ImageToApply.eNORM && sSiteComponentDQsObj.ImageSummary == ImageToApply.eLOW)
                    {
                        DQsObj.ImageSummary = ImageToApply.eLOW;
                        DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                    }

                    if (DQsObj.ImageSummary != ImageToApply.eNOP && DQsObj.ImageSummary != ImageToApply.eHIGH
                        && DQsObj.ImageSummary != ImageToApply.eNORM && DQsObj.ImageSummary != ImageToApply.eLOW
                        && sSiteComponentDQsObj.ImageSummary == ImageToApply.eGOOD)
                    {
                        DQsObj.ImageSummary = sSiteComponentDQsObj.ImageSummary;
                        DQsObj.ForeColor = sSiteComponentDQsObj.ForeColor;
                    }

                    // Only components on this exact level contribute points.
                    UpdatePointsTagWise(sSiteComponentDQsObj, DQsObj);
                }

            }
                       



            htPercentage = CalculatePercentageOfGood(DQsObj);
            DQsObj.Percent = htPercentage;

            return DQsObj;
        }

        ///<summary>
        ///this function returns images for component type : returns highest available for its components and returns colour for highest one.
        ///</summary>
        ///<param name="sComponentTypeID">This is the ComponentTypeID for whose master components we want quality values for their tags</param>
        ///<returns>DQD=>[Images and Its Colors]</returns>
        ///<remarks>This function returns images for component type : returns highest available for its components and returns colour for highest one.</remarks>
        public static DQDetails InterpretMasterComponentTypeDQWithTag(string sComponentTypeID)
        {
            // Rolls up all master components of a component type. Each one is evaluated through
            // the one-argument InterpretMasterComponentDQWithTag, and the worst summary and its
            // colour are kept under the same rules. Each master result already holds four copied
            // details per site component with details. UpdatePointsTagWise then reads those
            // aggregated details through GetDQDetails and adds four more details to this result.
            DQDetails MasterDQsObj = new DQDetails();
            DQDetails ChildDQsObj = new DQDetails();
            Hashtable htPercentage = new Hashtable();
            Hashtable htImageSummary = new Hashtable();
            MasterDQsObj.ImageSummary = ImageToApply.eNONE;

            // The master component list comes from BELLATORModel.Model. An empty list leaves eNONE
            // and "..." for every percentage.
            BELLATORMasterComponents MasterComponents = BELLATORModel.Model.FilterMasterComponentsByComponentTypeID(sComponentTypeID);

            foreach (BELLATORMasterComponent MasterComponent in MasterComponents)
            {
                string sMasterComponentID = MasterComponent.ID == null ? "" : MasterComponent.ID.ToString();
                // A null master component ID is passed on as an empty string.
                ChildDQsObj = InterpretMasterComponentDQWithTag(sMasterComponentID);

                /// Takes Images from the Item Which returns Minimum.

                if (ChildDQsObj.ImageSummary == ImageToApply.eNOP)
                {
                    // An eNOP child sets the result to eNOP with its colour whatever the current
                    // value.
                    MasterDQsObj.ImageSummary = ChildDQsObj.ImageSummary;
                    MasterDQsObj.ForeColor = ChildDQsObj.ForeColor;
                }

                // From here the blocks copy the child's own summary. Each block has already
                // checked the child's value, so this equals assigning the named level directly.
                if (MasterDQsObj.ImageSummary != ImageToApply.eNOP && ChildDQsObj.ImageSummary == ImageToApply.eHIGH)
                {
                    MasterDQsObj.ImageSummary = ChildDQsObj.ImageSummary;
                    MasterDQsObj.ForeColor = ChildDQsObj.ForeColor;
                }

                if (MasterDQsObj.ImageSummary != ImageToApply.eNOP && MasterDQsObj.ImageSummary != ImageToApply.eHIGH
                    && ChildDQsObj.ImageSummary == ImageToApply.eNORM)
                {
                    MasterDQsObj.ImageSummary = ChildDQsObj.ImageSummary;
                    MasterDQsObj.ForeColor = ChildDQsObj.ForeColor;
                }

                if (MasterDQsObj.ImageSummary != ImageToApply.eNOP && MasterDQsObj.ImageSummary != ImageToApply.eHIGH
                    && MasterDQsObj.ImageSummary != ImageToApply.eNORM && ChildDQsObj.ImageSummary == ImageToApply.eLOW)
                {
                    MasterDQsObj.ImageSummary = ChildDQsObj.ImageSummary;
                    MasterDQsObj.ForeColor = ChildDQsObj.ForeColor;
                }

                if (MasterDQsObj.ImageSummary != ImageToApply.eNOP && MasterDQsObj.ImageSummary != ImageToApply.eHIGH
                    && MasterDQsObj.ImageSummary != ImageToApply.eNORM && MasterDQsObj.ImageSummary != ImageToApply.eLOW
                    && ChildDQsObj.ImageSummary == ImageToApply.eGOOD)
                {
                    MasterDQsObj.ImageSummary = ChildDQsObj.ImageSummary;
                    MasterDQsObj.ForeColor = ChildDQsObj.ForeColor;
                }


                // A master result with no details, such as one with no site components, adds
                // nothing here.
                UpdatePointsTagWise(ChildDQsObj, MasterDQsObj);
            }

            // The type's Percent sums the counts over all master components.
            htPercentage = CalculatePercentageOfGood(MasterDQsObj);
            MasterDQsObj.Percent = htPercentage;

            return MasterDQsObj;
        }

        ///<summary>
        ///This function adds Itemsobject's Badcount,UncertainCount,NotInSerCount,TotalPoints to masterObject and calculates the percentage of
        ///this new object.
        ///</summary>
        ///<param name="ItemsDQsObj">This is the Object that has GoodCount,Bad,UnCertain,NotINSER,Points values which  are added to master</param>
        ///<param name="masterDQsObj">This is the existing Object, thats values are given , the sum part is done here on these values.</param>
        ///<remarks>This function adds Itemsobject's Badcount,UncertainCount,NotInSerCount,TotalPoints to masterObject and calculates the percentage of
        ///this new object.</remarks>
        private static void UpdatePointsTagWise(DQDetails ItemsDQsObj, DQDetails masterDQsObj)
        {
            // Appends four details to masterDQsObj, one each for iMiss, iNoVal, iIncon and iDef in
            // that order. They are built from the good and total counts that
            // ItemsDQsObj.GetDQDetails returns, and a type missing there gets GoodPoint and Total
            // "0". An empty ItemsDQsObj adds nothing at all.
            if (ItemsDQsObj.Count > 0)
            {
                DQDetail DQObj = new DQDetail();

                Dictionary<string, int> DQS = new Dictionary<string, int>();
                // The dictionary is read by the type name for good points and by the type name
                // plus "TOTAL" for the total. When a type key is present its TOTAL key must be
                // too, or the indexer throws KeyNotFoundException.
                DQS = ItemsDQsObj.GetDQDetails;

                // Example: a dictionary holding iMiss 3 and iMissTOTAL 4 gives an iMiss detail
                // with GoodPoint "3" and Total "4", which counts as 75 percent if it is the only
                // iMiss detail.
                DQObj.Type = ErrorCode.iMiss.ToString();

                if (DQS.ContainsKey(ErrorCode.iMiss.ToString()))
                {
                    DQObj.GoodPoint = DQS[ErrorCode.iMiss.ToString()].ToString();
                    DQObj.Total = DQS[ErrorCode.iMiss.ToString() + "TOTAL"].ToString();
                }
                else
                {
                    // A zero good count and zero total leave the sums in CalculatePercentageOfGood
                    // unchanged.
                    DQObj.GoodPoint = "0";
                    DQObj.Total = "0";
                }
                // The detail is added before DQObj is pointed at a new object for the next type,
                // so each type gets its own instance.
                masterDQsObj.Add(DQObj);

                DQObj = new DQDetail();
                DQObj.Type = ErrorCode.iNoVal.ToString();

                if (DQS.ContainsKey(ErrorCode.iNoVal.ToString()))
                {
                    DQObj.GoodPoint = DQS[ErrorCode.iNoVal.ToString()].ToString();
                    DQObj.Total = DQS[ErrorCode.iNoVal.ToString() + "TOTAL"].ToString();
                }
                else
                {
                    DQObj.GoodPoint = "0";
                    DQObj.Total = "0";
                }
                masterDQsObj.Add(DQObj);


                DQObj = new DQDetail();
                DQObj.Type = ErrorCode.iIncon.ToString();

                if (DQS.ContainsKey(ErrorCode.iIncon.ToString()))
                {
                    DQObj.GoodPoint = DQS[ErrorCode.iIncon.ToString()].ToString();
                    DQObj.Total = DQS[ErrorCode.iIncon.ToString() + "TOTAL"].ToString();
                }
                else
                {
                    DQObj.GoodPoint = "0";
                    DQObj.Total = "0";
                }
                masterDQsObj.Add(DQObj);

                DQObj = new DQDetail();
                DQObj.Type = ErrorCode.iDef.ToString();

                if (DQS.ContainsKey(ErrorCode.iDef.ToString()))
                {
                    DQObj.GoodPoint = DQS[ErrorCode.iDef.ToString()].ToString();
                    DQObj.Total = DQS[ErrorCode.iDef.ToString() + "TOTAL"].ToString();
                }
                else
                {
                    DQObj.GoodPoint = "0";
                    DQObj.Total = "0";
                }
                masterDQsObj.Add(DQObj);
            }
        }

        private static void CalculateImageSummary(DQDetails ItemsDQsObj, Hashtable htImageSummary)
        {
            // Maps ItemsDQsObj.ImageSummary to one of four flags: eNOP to iMiss, eHIGH to iNoVal,
            // eNORM to iIncon and eLOW to iDef. These are merged into htImageSummary under those
            // type names. A key is added when missing and afterwards only changes from false to
            // true, so repeated calls with one table record every level ever seen.
            bool bMiss = false;
            bool bNoVal = false;
            bool bIncon = false;
            bool bDef = false;

            switch (ItemsDQsObj.ImageSummary)
            {
                case ImageToApply.eNOP:
                    bMiss = true;
                    break;
                case ImageToApply.eHIGH:
                    bNoVal = true;
                    break;
                case ImageToApply.eNORM:
                    bIncon = true;
                    break;
                case ImageToApply.eLOW:
                    bDef = true;
                    break;
                // eGOOD, eNONE and any other summary set no flag, so only false values are
                // written.
                default:
                    break;
            }

            // Each of the four keys is present after this method runs, which is what lets the
            // caller cast them to bool.
            if (!htImageSummary.Contains(ErrorCode.iMiss.ToString()))
                htImageSummary.Add(ErrorCode.iMiss.ToString(), bMiss);
            else
                if ((htImageSummary[ErrorCode.iMiss.ToString()].ToString().ToUpper() == "FALSE") && bMiss)
                {
                    // The stored value is compared through its text; a bool false prints as
                    // "False", which matches "FALSE" after ToUpper.
                    htImageSummary[ErrorCode.iMiss.ToString()] = bMiss;
                }

            if (!htImageSummary.Contains(ErrorCode.iNoVal.ToString()))
                htImageSummary.Add(ErrorCode.iNoVal.ToString(), bNoVal);
            else
                if ((htImageSummary[ErrorCode.iNoVal.ToString()].ToString().ToUpper() == "FALSE") && bNoVal)
                {
                    htImageSummary[ErrorCode.iNoVal.ToString()] = bNoVal;
                }

            if (!htImageSummary.Contains(ErrorCode.iIncon.ToString()))
                htImageSummary.Add(ErrorCode.iIncon.ToString(), bIncon);
            else
                if ((htImageSummary[ErrorCode.iIncon.ToString()].ToString().ToUpper() == "FALSE") && bIncon)
                {
                    htImageSummary[ErrorCode.iIncon.ToString()] = bIncon;
                }


            if (!htImageSummary.Contains(ErrorCode.iDef.ToString()))
                htImageSummary.Add(ErrorCode.iDef.ToString(), bDef);
            else
                if ((htImageSummary[ErrorCode.iDef.ToString()].ToString().ToUpper() == "FALSE") && bDef)
                {
                    htImageSummary[ErrorCode.iDef.ToString()] = bDef;
                }

        }

        ///<summary>
        ///This function calculates percentage of good items of given dmDocstatisticsobject
        ///</summary>
        ///<param name="masterDQsObj">dqDocstatisticsobject - Given to do calculations</param>
        ///<returns>Hashtable with key=>ItemType as string value=>Percentage</returns>
        ///<remarks>This function calculates percentage of good items of given dmDocstatisticsobject</remarks>
        private static Hashtable CalculatePercentageOfGood(DQDetails masterDQsObj)
        {
            // Sums GoodPoint and Total per type over every detail in masterDQsObj. It then stores
            // good divided by total times 100, rounded to two places, under each type name. A type
            // with no details, or only zero entries, gives 0 over 0, which is NaN and is stored as
            // the string "...". Values in the table are therefore a double or that string.
            // Example: iNoVal details with good 1, 0, 0 and total 1 each give 33.33.
            Hashtable percentage = new Hashtable();
            double Miss = 0;
            double TotalMiss = 0;

            double NoVal = 0;
            double TotalNoVal = 0;

            double Incon = 0;
            double TotalIncon = 0;

            double Def = 0;
            double TotalDef = 0;

            double perCalcValue = 0;

            // Details whose Type matches none of the four names are ignored.
            foreach (DQDetail DQD in masterDQsObj)
            {
                if (DQD.Type == ErrorCode.iMiss.ToString())
                {
                    // double.Parse uses the current culture and throws on text that is not a
                    // number, so GoodPoint and Total must hold numeric strings. The ToString calls
                    // also need them to be non-null.
                    Miss += double.Parse(DQD.GoodPoint.ToString());
                    TotalMiss += double.Parse(DQD.Total.ToString());
                }

                if (DQD.Type == ErrorCode.iNoVal.ToString())
                {
                    NoVal += double.Parse(DQD.GoodPoint.ToString());
                    TotalNoVal += double.Parse(DQD.Total.ToString());
                    perCalcValue = (NoVal / TotalNoVal) * 100;
                }

                if (DQD.Type == ErrorCode.iIncon.ToString())
                {
                    Incon += double.Parse(DQD.GoodPoint.ToString());
                    TotalIncon += double.Parse(DQD.Total.ToString());
                    perCalcValue = (Incon / TotalIncon) * 100;
                }

                if (DQD.Type == ErrorCode.iDef.ToString())
                {
                    Def +=  double.Parse(DQD.GoodPoint.ToString());
                    TotalDef +=  double.Parse(DQD.Total.ToString());
                    perCalcValue = (Def / TotalDef) * 100;
                }
            }
            // Each type's stored value is computed here, after the loop, from the full sums.
            perCalcValue = (Miss / TotalMiss) * 100;
            // Only NaN is replaced. A zero total with a non-zero good count would give infinity,
            // which is stored as a number.
            if (Double.IsNaN(perCalcValue))
                percentage.Add(ErrorCode.iMiss.ToString(), "...");
            else
            {
                // Math.Round with two digits uses rounding to even by default, so a value exactly
                // halfway rounds to the even last digit.
                perCalcValue = Math.Round(perCalcValue, 2);
                percentage.Add(ErrorCode.iMiss.ToString(), perCalcValue);
            }

            perCalcValue = (NoVal / TotalNoVal) * 100;
            if (Double.IsNaN(perCalcValue))
                percentage.Add(ErrorCode.iNoVal.ToString(), "...");
            else
            {
                perCalcValue = Math.Round(perCalcValue, 2);
                percentage.Add(ErrorCode.iNoVal.ToString(), perCalcValue);
            }

            perCalcValue = (Incon / TotalIncon) * 100;
            if (Double.IsNaN(perCalcValue))
                percentage.Add(ErrorCode.iIncon.ToString(), "...");
            else
            {
                perCalcValue = Math.Round(perCalcValue, 2);
                percentage.Add(ErrorCode.iIncon.ToString(), perCalcValue);
            }

            perCalcValue = (Def / TotalDef) * 100;
            if (Double.IsNaN(perCalcValue))
                percentage.Add(ErrorCode.iDef.ToString(), "...");
            else
            {
                perCalcValue = Math.Round(perCalcValue, 2);
                percentage.Add(ErrorCode.iDef.ToString(), perCalcValue);
            }
           
            // The caller stores this table as Percent on the same DQDetails it was computed from.
            return percentage;
        }
    }
}
