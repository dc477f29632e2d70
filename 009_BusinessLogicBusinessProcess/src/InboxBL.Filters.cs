/*
 * Turns menu-defined filters into SQL text that selects matching instance ids (pnginsid) from
 * BprInstAttributes, and also checks inbox parameters and picks attribute values for one instance.
 * FiltersGetAllByAct walks a menu tree and emits InstanceFilterBE entries, and all filters from
 * one node share a Guid. NodeFilterReplaceValues rewrites placeholder values on those same
 * objects, handing MACRO: values to four parsers that each reread the original macro text for the
 * value, conversion type, operator and separator. SQLQueryFilterMakeFromNode groups the filters by
 * AttributeId into derived tables built by SQLQueryAttributes and BuildAtrEval, where the shared
 * Guid decides AND versus OR inside a group.
 */
using BusinessEntities.BusinessProcess.ActivityInfo;
using BusinessEntities.BusinessProcess.Inbox;
using BusinessEntities.BusinessProcess.TreeView;
using BusinessLogic.BusinessProcess.Factories;
using BusinessLogic.BusinessProcess.Interfaces;
using BusinessLogic.Common.Exceptions;
using BusinessLogic.Common.Factories;
using Jalrevik.UsrSettings;
using JALREVIK.BPMSuite.Common.BPInterface;
using ResourceAccess.BusinessProcess.Interfaces;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace BusinessLogic.BusinessProcess
{
    public partial class InboxBL : BusinessLogic.Common.BaseBL, IInboxBL
    {
        /// <summary>
        /// Returns one entry per requested attribute (plstInsAttributesBE) that exists in the
        /// source list, with Id taken from the request and Value from the source. The result
        /// follows the request order, and a duplicated AtrId in the request yields a duplicated
        /// entry. A null or empty request gives an empty list, even though the source may already
        /// have been loaded.
        /// </summary>
        private List<InboxAttributeBE> GetInsAttribute(List<InsAttributesBE> plstInsAttributesBE, int piInsId, List<InboxAttributeBE> polstInboxAttribute, string pszConnectionString)
        {
            InboxAttributeBE _InboxAttributeBE;
            List<InboxAttributeBE> _lstInboxAttributeAux;
            List<InboxAttributeBE> _lstInboxAttributeBE = new List<InboxAttributeBE>();

            // A non-empty caller-supplied list is used as the source as it is, so the instance
            // attributes are loaded only when nothing usable was passed in.
            if (polstInboxAttribute != null && polstInboxAttribute.Count > 0)
            {
                _lstInboxAttributeAux = polstInboxAttribute;
            }
            else
            {
                // Obtenemos todos los atributos de la Instancia
                IInstAttributeBL oInstAttributeBL = InstAttributeFactory.Create();
                _lstInboxAttributeAux = oInstAttributeBL.InstanceGetAttributes(piInsId, pszConnectionString);
            }

            if (plstInsAttributesBE != null && plstInsAttributesBE.Count > 0)
            {
                plstInsAttributesBE.ForEach(delegate (InsAttributesBE _InstAtr)
                {
                    // Find takes the first source entry with that Id. A requested attribute with
                    // no source entry is dropped without any error.
                    _InboxAttributeBE = _lstInboxAttributeAux.Find(_Ins => _Ins.Id == _InstAtr.AtrId);

                    if (_InboxAttributeBE != null)
                    {
                        _lstInboxAttributeBE.Add(new InboxAttributeBE()
                        {
                            Id = _InstAtr.AtrId,
                            Value = _InboxAttributeBE.Value
                        });
                    }
                });
            }

            return _lstInboxAttributeBE;
        }

        /// <summary>
        /// The identity checks run only in the NoAplica search mode, and any other mode skips them.
        /// The page-size limit is checked in every mode whenever a positive size is requested. A
        /// failed check throws InvalidParameterException with a localized message naming the
        /// parameter.
        /// </summary>
        private void ValidacionParametros(string pszOrgId, string pszUoId, string pszProfId, string pszUserId, int piPngId, int piVersionId, int piActId, int piPaginateRowsByPage, BPModeSearchBE pBPModeSearchBE)
        {
            if (pBPModeSearchBE == BPModeSearchBE.NoAplica)
            {
                if (string.IsNullOrEmpty(pszOrgId))
                    throw new InvalidParameterException(GetString("InvalidParameter", "OrgId"));
                if (string.IsNullOrEmpty(pszUoId))
                    throw new InvalidParameterException(GetString("InvalidParameter", "UoId"));
                if (string.IsNullOrEmpty(pszProfId))
                    throw new InvalidParameterException(GetString("InvalidParameter", "ProfId"));
                if (string.IsNullOrEmpty(pszUserId))
                    throw new InvalidParameterException(GetString("InvalidParameter", "UserId"));
                if (piPngId <= 0)
                    throw new InvalidParameterException(GetString("InvalidParameter", "PngId"));
                if (piVersionId <= 0)
                    throw new InvalidParameterException(GetString("InvalidParameter", "VersionId"));
                if (piActId <= 0)
                    throw new InvalidParameterException(GetString("InvalidParameter", "ActId"));
            }

            // A zero or negative page size skips the limit check.
            if (piPaginateRowsByPage > 0)
            {
                int iValorMaxAppSetting = 0;

                // A missing setting makes int.Parse throw on null, and a non-numeric one throws a
                // format error. Both are swallowed, so the value stays 0 and no limit applies.
                // Example: with the setting at 100, a page size of 150 throws and 100 passes.
                try
                {
                    iValorMaxAppSetting = int.Parse(ConfigurationManager.AppSettings["BPInstancesRowsByPageMax"]);
                }
                catch (Exception)
                {
                }

                if (iValorMaxAppSetting > 0 && piPaginateRowsByPage > iValorMaxAppSetting)
                {
                    throw new InvalidParameterException(GetString("InvalidParameter_LessThan", "PaginateRowsByPage", iValorMaxAppSetting.ToString()));
                }
            }
        }

        /// <summary>
        /// Searches the menu tree depth first, so filters from a node's children are appended
        /// before the node's own. A node contributes only when both its ActId and SubProId match.
        /// Each filter's EvalType comes from GetOperatorType and its ConvertType is always String.
        /// Results are appended to poInstanceFilters, which must be non-null. With an empty node
        /// key, every matching node in the tree contributes.
        /// </summary>
        private void FiltersGetAllByAct(ref List<InstanceFilterBE> poInstanceFilters, List<MenuItemBE> poProfileMenuItemsBE, int piSubProId, int piActId, string pszNodeKey)
        {
            InstanceFilterBE oInstanceFilterBE;

            // poProfileMenuItemsBE must be non-null; recursion only descends into child lists that
            // are non-null and non-empty.
            foreach (MenuItemBE oMenu in poProfileMenuItemsBE)
            {
                if (oMenu.MenuItems != null && oMenu.MenuItems.Count > 0)
                {
                    this.FiltersGetAllByAct(ref poInstanceFilters, oMenu.MenuItems, piSubProId, piActId, pszNodeKey);
                }

                if (oMenu.BusinessProcessProperties != null && oMenu.BusinessProcessProperties.ActId == piActId && oMenu.BusinessProcessProperties.SubProId == piSubProId)
                {
                    if (oMenu.BusinessProcessProperties != null && oMenu.BusinessProcessProperties.Filters != null && oMenu.BusinessProcessProperties.Filters.Count > 0)
                    {
                        if (string.IsNullOrEmpty(pszNodeKey) || pszNodeKey == oMenu.Key)  // Si nos han informado del key del nodo, buscaremos solo los filtros del nodo.
                        {
                            // One Guid per matching node. SQLQueryAttributes joins filters with
                            // equal Guids by AND and starts an OR branch when the Guid changes, so
                            // one node's filters act as a single conjunction.
                            System.Guid FilterGuid = Guid.NewGuid();
                            foreach (FilterBE _Filter in oMenu.BusinessProcessProperties.Filters)
                            {
                                oInstanceFilterBE = new InstanceFilterBE();
                                oInstanceFilterBE.AttributeId = _Filter.AttributeId;
                                oInstanceFilterBE.EvalType = GetOperatorType(_Filter.EvalType);
                                oInstanceFilterBE.AttributeValue = _Filter.AttributeValue;
                                oInstanceFilterBE.ConvertType = InstanceConvertType.String;
                                oInstanceFilterBE.guid = FilterGuid;
                                poInstanceFilters.Add(oInstanceFilterBE);

                                oInstanceFilterBE = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new list with the poInstanceFiltersBP entries first, followed by the
        /// poInstanceFilters entries, and leaves both inputs unchanged. Both lists must be non-null
        /// because ForEach is called on each.
        /// </summary>
        private List<InstanceFilterBE> MergeFilters(List<InstanceFilterBE> poInstanceFilters, List<InstanceFilterBE> poInstanceFiltersBP)
        {
            List<InstanceFilterBE> _lstAux = new List<InstanceFilterBE>();

            poInstanceFiltersBP.ForEach(delegate (InstanceFilterBE _FilterBP)
            {
                _lstAux.Add(_FilterBP);
            });

            poInstanceFilters.ForEach(delegate (InstanceFilterBE _FilterBP)
            {
                _lstAux.Add(_FilterBP);
            });

            return _lstAux;
        }

        /// <summary>
        /// Maps an operator given as a symbol or a word to InstanceEvalOperatorType. Anything
        /// unrecognized, and the empty string, yields Equal. A null operator throws on ToUpper.
        /// Example: "likeright" upper-cases to "LIKERIGHT" and yields LikeRight, and "&gt;=" yields
        /// HigherOrEqual.
        /// </summary>
        public static InstanceEvalOperatorType GetOperatorType(string pszOperator)
        {
            InstanceEvalOperatorType _opType = InstanceEvalOperatorType.Equal;

            switch (pszOperator.ToUpper())
            {
                case "=":
                case "EQUAL":
                case "":
                    _opType = InstanceEvalOperatorType.Equal;                           
                    break;
                case ">":
                case "MAJOR":
                    _opType = InstanceEvalOperatorType.Major;
                    break;
                case "<":
                case "MINOR":
                    _opType = InstanceEvalOperatorType.Minor;
                    break;
                case ">=":
                case "HIGHEROREQUAL":
                    _opType = InstanceEvalOperatorType.HigherOrEqual;
                    break;
                case "<=":
                case "LESSOREQUAL":
                    _opType = InstanceEvalOperatorType.LessOrEqual;
                    break;
                case "<>":
                case "UNLIKE":
                    _opType = InstanceEvalOperatorType.Unlike;
                    break;
                case "LIKE":
                    _opType = InstanceEvalOperatorType.Like;
                    break;
                case "LIKER":
                case "LIKERIGHT":
                    _opType = InstanceEvalOperatorType.LikeRight;
                    break;
                case "LIKEL":
                case "LIKELEFT":
                    _opType = InstanceEvalOperatorType.LikeLeft;
                    break;
                case "IN":
                    _opType = InstanceEvalOperatorType.In;
                    break;
            }

            return _opType;
        }

        /// <summary>
        /// The returned list is new, but it holds the same InstanceFilterBE objects, so the
        /// substitutions below also change the filters in poInstanceFilters. A value equal to a
        /// token such as USRID or PNGID, in any case, is replaced by the matching argument. A value
        /// containing "MACRO:" is resolved through the macro parsers, and any other value is kept
        /// as it is. A null AttributeValue throws on ToUpper.
        /// </summary>
        private List<InstanceFilterBE> NodeFilterReplaceValues(string pszOrgId, string pszUoId, string pszProfId, string pszUsrId, int piPngId, int piVersionId, int piSubProId, int piActId, List<InstanceFilterBE> poInstanceFilters)
        {
            List<InstanceFilterBE> _filters = new List<InstanceFilterBE>();
            _filters.AddRange(poInstanceFilters);


            if (_filters != null && _filters.Count > 0)
            {
                _filters.ForEach(delegate (InstanceFilterBE _Filter)
                {
                    string AttributeId = _Filter.AttributeId;

                    // Tokens must match the whole value; "USRID" is replaced, but "USRID2" or "
                    // USRID" falls to the default branch.
                    switch (_Filter.AttributeValue.ToUpper())
                    {
                        case "USRID":
                            _Filter.AttributeValue = pszUsrId; break;
                        case "ORGID":
                            _Filter.AttributeValue = pszOrgId; break;
                        case "UOID":
                            _Filter.AttributeValue = pszUoId; break;
                        case "PNGID":
                            _Filter.AttributeValue = piPngId.ToString(); break;
                        case "SUBPROID":
                            _Filter.AttributeValue = piSubProId.ToString(); break;
                        case "ACTID":
                            _Filter.AttributeValue = piActId.ToString(); break;
                        case "VERSIONID":
                            _Filter.AttributeValue = piVersionId.ToString(); break;
                        // DATE, TIME and NOW use the current culture's formats. NOW gives only the
                        // short date, without the time.
                        case "DATE":
                            _Filter.AttributeValue = DateTime.Now.ToLongDateString(); break;
                        case "TIME":
                            _Filter.AttributeValue = DateTime.Now.ToLongTimeString(); break;
                        case "NOW":
                            _Filter.AttributeValue = DateTime.Now.ToShortDateString(); break;
                        case "PRFID":
                            _Filter.AttributeValue = pszProfId; break;
                        default:
                            // The "MACRO:" test ignores case, but the parsers remove "MACRO:" and
                            // look for their keywords with case-sensitive matching.
                            if (_Filter.AttributeValue.ToUpper().Contains("MACRO:"))
                            {
                                // The original macro text is kept because AttributeValue is
                                // overwritten on the next line, and the other three parsers must
                                // parse the macro rather than the resolved value.
                                string _AttributeValue = _Filter.AttributeValue;

                                _Filter.AttributeValue = this.FilterMacroProcesor(_AttributeValue, pszUsrId, pszProfId);
                                _Filter.ConvertType = this.FilterMacroProcesorConvert(_AttributeValue, pszUsrId, pszProfId);
                                _Filter.EvalType = this.FilterMacroProcesorEvalType(_AttributeValue, pszUsrId, pszProfId);

                                // The separator depends on the EvalType set on the line above, so
                                // the operator must be resolved first; a separator is produced
                                // only for the In operator.
                                _Filter.Separator = this.FilterMacroProcesorExtended(_AttributeValue, pszUsrId, pszProfId, _Filter.EvalType);
                            }
                            break;
                    }
                });
            }

            return _filters;
        }

        /// <summary>
        /// Macro parameters are positional, after "MACRO:", the keyword, every parenthesis and
        /// every double quote are removed and the rest is split on commas. For
        /// AddPropUsr/AddPropPrf the positions are name, value, type, operator and separator; for
        /// SimpleValue they are value, type, operator and separator. Example:
        /// MACRO:AddPropUsr("Dept","X","C","IN",";") becomes Dept,X,C,IN,; and gives the separator
        /// ";". Parameters therefore cannot hold commas, quotes or parentheses, and spaces after
        /// commas stay part of the parameter.
        /// </summary>
        private string FilterMacroProcesorExtended(string pszMacro, string pszUserId, string pszPrfId, InstanceEvalOperatorType poEvalType)
        {
            string _Separator = string.Empty;
            string _strAddPropName;
            string[] _strParams;

            _strAddPropName = pszMacro;
            _strAddPropName = _strAddPropName.Replace("MACRO:", "");

            if (_strAddPropName.Contains("AddPropUsr"))
            {
                _strAddPropName = _strAddPropName.Replace("AddPropUsr", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                // AddProp macros need exactly five parameters to carry a separator, while
                // SimpleValue accepts four or more.
                if (_strParams.Length == 5 && poEvalType==InstanceEvalOperatorType.In)
                {
                    _Separator = _strParams[4];
                }
            }

            if (_strAddPropName.Contains("AddPropPrf"))
            {
                _strAddPropName = _strAddPropName.Replace("AddPropPrf", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                if (_strParams.Length == 5 && poEvalType == InstanceEvalOperatorType.In)
                {
                    _Separator = _strParams[4];
                }
            }

            if (_strAddPropName.Contains("SimpleValue"))
            {
                _strAddPropName = _strAddPropName.Replace("SimpleValue", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                if (_strParams.Length >= 4 && poEvalType == InstanceEvalOperatorType.In)
                {
                    _Separator = _strParams[3];
                }
            }

            return _Separator;
        }
        /// <summary>
        /// Reads the operator at position 3 for AddProp macros and position 2 for SimpleValue. A
        /// missing operator or a macro without a known keyword gives "" and so Equal. Unlike
        /// GetOperatorType, word forms such as EQUAL, MAJOR or LIKERIGHT are not recognized here
        /// and fall back to Equal.
        /// </summary>
        private InstanceEvalOperatorType FilterMacroProcesorEvalType(string pszMacro, string pszUserId, string pszPrfId)
        {
            string _strAddPropName;
            string[] _strParams;
            string strOperator = string.Empty;

            _strAddPropName = pszMacro;
            _strAddPropName = _strAddPropName.Replace("MACRO:", "");

            if (_strAddPropName.Contains("AddPropUsr"))
            {
                _strAddPropName = _strAddPropName.Replace("AddPropUsr", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                // With fewer than four parameters there is no operator position, so the empty
                // string selects Equal below.
                if (_strParams.Length >= 4)
                {
                    strOperator = _strParams[3];
                }
                else
                {
                    strOperator = "";
                }
            }

            if (_strAddPropName.Contains("AddPropPrf"))
            {
                _strAddPropName = _strAddPropName.Replace("AddPropPrf", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                if (_strParams.Length >= 4)
                {
                    strOperator = _strParams[3];
                }
                else
                {
                    strOperator = "";
                }
            }

            if (_strAddPropName.Contains("SimpleValue"))
            {
                _strAddPropName = _strAddPropName.Replace("SimpleValue", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                if (_strParams.Length >= 3)
                {
                    strOperator = _strParams[2];
                }
                else
                {
                    strOperator = "";
                }
            }

            InstanceEvalOperatorType EvalType = InstanceEvalOperatorType.Equal;

            // Only ToUpper is applied and there is no trimming, so " IN" with a leading space
            // falls back to Equal.
            switch (strOperator.ToUpper())
            {
                case "=":
                case "":
                    EvalType = InstanceEvalOperatorType.Equal;
                    break;
                case ">":
                    EvalType = InstanceEvalOperatorType.Major;
                    break;
                case "<":
                    EvalType = InstanceEvalOperatorType.Minor;
                    break;
                case ">=":
                    EvalType = InstanceEvalOperatorType.HigherOrEqual;
                    break;
                case "<=":
                    EvalType = InstanceEvalOperatorType.LessOrEqual;
                    break;
                case "<>":
                    EvalType = InstanceEvalOperatorType.Unlike;
                    break;
                case "LIKE":
                    EvalType = InstanceEvalOperatorType.Like;
                    break;
                case "LIKER":
                    EvalType = InstanceEvalOperatorType.LikeRight;
                    break;
                case "LIKEL":
                    EvalType = InstanceEvalOperatorType.LikeLeft;
                    break;
                case "IN":
                    EvalType = InstanceEvalOperatorType.In;
                    break;
            }

            return EvalType;
        }

        private InstanceConvertType FilterMacroProcesorConvert(string pszMacro, string pszUserId, string pszPrfId)
        {
            string _strAddPropName;
            string[] _strParams;
            string strType = string.Empty;

            _strAddPropName = pszMacro;
            _strAddPropName = _strAddPropName.Replace("MACRO:", "");

            if (_strAddPropName.Contains("AddPropUsr"))
            {
                _strAddPropName = _strAddPropName.Replace("AddPropUsr", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                // Fewer than three parameters means no type was given, so "C" makes the filter
                // compare as a string.
                if (_strParams.Length >= 3)
                {
                    strType = _strParams[2];
                }
                else
                {
                    strType = "C";
                }
            }

            if (_strAddPropName.Contains("AddPropPrf"))
            {
                _strAddPropName = _strAddPropName.Replace("AddPropPrf", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                if (_strParams.Length >= 3)
                {
                    strType = _strParams[2];
                }
                else
                {
                    strType = "C";
                }
            }

            if (_strAddPropName.Contains("SimpleValue"))
            {
                _strAddPropName = _strAddPropName.Replace("SimpleValue", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                if (_strParams.Length >= 2)
                {
                    strType = _strParams[1];
                }
                else
                {
                    strType = "C";
                }
            }

            // Numeric is the fallback for any code not handled in the switch below.
            InstanceConvertType _converType = InstanceConvertType.Numeric;

            switch (strType.ToUpper())
            {
                case "C":
                    _converType = InstanceConvertType.String;
                    break;
                case "I":
                case "N":
                    _converType = InstanceConvertType.Numeric;
                    break;
                case "D":
                    _converType = InstanceConvertType.DateTime;
                    break;
            }
            return _converType;
        }

        /// <summary>
        /// Resolves the macro to its comparison value. AddPropUsr looks up an additional property
        /// for the user id, and AddPropPrf does the same for the profile id; each is passed
        /// parameters 0 and 1. SimpleValue returns parameter 0 as literal text. Example:
        /// MACRO:SimpleValue("5","N") becomes 5,N and returns "5".
        /// </summary>
        private string FilterMacroProcesor(string pszMacro, string pszUserId, string pszPrfId)
        {
            string _strAddPropName = pszMacro;
            string[] _strParams;
            string AddPropName = string.Empty;
            string AddPropValue = string.Empty;
            string FinalString = string.Empty;

            _strAddPropName = _strAddPropName.Replace("MACRO:", "");

            if (_strAddPropName.Contains("AddPropUsr"))
            {
                _strAddPropName = _strAddPropName.Replace("AddPropUsr", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                // With two or fewer parameters, the lookup below still runs, but with empty name
                // and value strings.
                if (_strParams.Length > 2)
                {
                    AddPropName = _strParams[0];
                    AddPropValue = _strParams[1];
                }

                FinalString = AddPropsFactory.Create().AddPropUsrGetOne(pszUserId, AddPropName, AddPropValue);
            }

            if (_strAddPropName.Contains("AddPropPrf"))
            {
                _strAddPropName = _strAddPropName.Replace("AddPropPrf", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                if (_strParams.Length > 2)
                {
                    AddPropName = _strParams[0];
                    AddPropValue = _strParams[1];
                }

                FinalString = AddPropsFactory.Create().AddPropPrfGetOne(pszPrfId, AddPropName, AddPropValue);
            }

            if (_strAddPropName.Contains("SimpleValue"))
            {
                _strAddPropName = _strAddPropName.Replace("SimpleValue", "");
                _strAddPropName = _strAddPropName.Replace("(", "");
                _strAddPropName = _strAddPropName.Replace(")", "");
                _strAddPropName = _strAddPropName.Replace("\"", "");

                _strParams = _strAddPropName.Split(',');

                // A SimpleValue with a single parameter and no type returns the empty string
                // rather than that parameter.
                if (_strParams.Length > 1)
                {
                    FinalString = _strParams[0];
                }
            }

            return FinalString;
        }

        /// <summary>
        /// Without any filters, returns the plain distinct-id query. Otherwise, each AttributeId
        /// group becomes a derived table TableN, and advanced filters become one extra table whose
        /// rows match on any of their attributes. All tables are listed with commas and tied by
        /// Table1.pnginsid = TableN.pnginsid, so an instance must satisfy every group. Example: two
        /// filters on A and one on B, plus advanced filters, give Table1 (A), Table2 (B), Table3
        /// (advanced) and WHERE Table1.pnginsid = Table1.pnginsid AND Table1.pnginsid =
        /// Table2.pnginsid AND Table1.pnginsid = Table3.pnginsid. pbHayFiltros is true when either
        /// list is non-empty.
        /// </summary>
        private string SQLQueryFilterMakeFromNode(List<InstanceFilterBE> poInstanceFilters, int piPngId, out bool pbHayFiltros, List<InstanceFilterBE> poAdvancedFilters = null)
        {
            string _sql = string.Empty;
            string _joins = string.Empty;
            string _result = string.Empty;
            string _joinConditions = string.Empty;
            int _tableIndex = 0;

            pbHayFiltros = false;

            // This query is returned unchanged when both filter lists are null or empty; the PngId
            // condition is added only for a positive PngId.
            _sql = "SELECT Distinct pnginsid From BprInstAttributes WITH(NOLOCK) ";

            if (piPngId > 0)
            {
                _sql += " WHERE PngId =  " + piPngId.ToString() + " ";
            }

            if (poInstanceFilters != null && poInstanceFilters.Count > 0)
            {
                pbHayFiltros = true;
                // Sorting by AttributeId puts each group's filters next to each other. Then
                // ordering by Guid keeps each node's filters adjacent within a group, which
                // SQLQueryAttributes needs to combine them by AND.
                List<InstanceFilterBE> _ordinados = poInstanceFilters.OrderBy(a => a.AttributeId).ThenBy(g => g.guid).ToList();

                for (int i = 0; i < _ordinados.Count; i++)
                {
                    _tableIndex++;
                    List<InstanceFilterBE> lstAux = new List<InstanceFilterBE>();
                    lstAux.Add(_ordinados[i]);

                    //Metemos en una misma consulta con multiples atridutos los que tengan el mismo attribId para gestionarlos en AND.
                    while (i + 1 < _ordinados.Count && _ordinados[i + 1].AttributeId == _ordinados[i].AttributeId)
                    {
                        lstAux.Add(_ordinados[i + 1]);
                        i++;
                    }
                    // Every derived table also repeats the PngId restriction, and each fragment
                    // ends with ", " so the tables can be listed together.
                    _joins = this.SQLQueryAttributes("Table" + _tableIndex.ToString(), lstAux, piPngId) + ", ";
                    _joinConditions = _joinConditions + "\r\n" + _joins;

                }

                // Drops the trailing ", " left by the last fragment.
                _joinConditions = _joinConditions.Substring(0, _joinConditions.Length - 2);
            }

            string _sqlAdvanced = string.Empty;

            if (poAdvancedFilters != null && poAdvancedFilters.Count > 0)
            {
                pbHayFiltros = true;
                _sqlAdvanced = "(SELECT pnginsid From BprInstAttributes WITH(NOLOCK) WHERE (";
                foreach (InstanceFilterBE _item in poAdvancedFilters)
                {
                    // Quotes are doubled, but % and _ in the value still act as LIKE wildcards,
                    // and the value is wrapped in % so any substring match counts.
                    _sqlAdvanced = _sqlAdvanced + " (AtrId = '" + SqlLiteralEscape(_item.AttributeId) + "' AND AtrValue LIKE '%" + SqlLiteralEscape(_item.AttributeValue) + "%') OR";
                }

                // Removes the final " OR" (three characters) before closing the condition.
                _sqlAdvanced = _sqlAdvanced.Substring(0, _sqlAdvanced.Length - 3) + ")";

                if (piPngId > 0)
                {
                    _sqlAdvanced = _sqlAdvanced + " AND (PngId = " + piPngId.ToString() + ")";
                }

                // The advanced table takes the next free index; with no regular filters,
                // _tableIndex is 0 and it becomes Table1.
                _sqlAdvanced = _sqlAdvanced + ") AS Table" + (_tableIndex + 1).ToString();
            }

            if (!string.IsNullOrEmpty(_joinConditions) || !string.IsNullOrEmpty(_sqlAdvanced))
            {
                // Starts at Table1 itself, so the first condition is Table1.pnginsid =
                // Table1.pnginsid; this keeps the join valid when the advanced table is the only
                // one.
                for (int i = 1; i <= _tableIndex; i++)
                {
                    _result = _result + "Table1.pnginsid = Table" + i.ToString() + ".pnginsid AND ";
                }

                if (!string.IsNullOrEmpty(_sqlAdvanced))
                {
                    _result = _result + "Table1.pnginsid = Table" + (_tableIndex + 1).ToString() + ".pnginsid AND ";
                }

                // Strips the trailing "AND " (four characters), leaving a trailing space.
                _result = _result.Substring(0, _result.Length - 4);

                _sql =
                    "Select Table1.* FROM " +
                    (!string.IsNullOrEmpty(_joinConditions) ? _joinConditions + (!string.IsNullOrEmpty(_sqlAdvanced) ? ",\r\n" : "\r\n") : "") +
                    (!string.IsNullOrEmpty(_sqlAdvanced) ? _sqlAdvanced + "\r\n" : "") +
                    " WHERE " +
                    _result;
            }
            return _sql;
        }

        /// <summary>
        /// Builds one derived table for a single AttributeId. Each filter's condition comes from
        /// BuildAtrEval when it has a separator, and from the single-value condition builder
        /// otherwise. Consecutive filters with equal Guids are joined by AND, and a Guid change
        /// starts an OR branch. Example: c1 and c2 with Guid g1 and c3 with g2 give (((AtrId='X'
        /// AND c1) AND (AtrId='X' AND c2)) OR ((AtrId='X' AND c3))). Each condition tests a single
        /// row, so AND means one stored value must satisfy both conditions, such as a range.
        /// atrIdFilters must be non-empty.
        /// </summary>
        private string SQLQueryAttributes(string pszTableName, List<InstanceFilterBE> atrIdFilters, int piPngId)
        {
            string _sqlPartAux = string.Empty;
            if (string.IsNullOrEmpty(atrIdFilters[0].Separator))
            {
                _sqlPartAux = this.SQLQuerySingleAttributeMakeEvalCondition(atrIdFilters[0].AttributeValue, atrIdFilters[0].EvalType, atrIdFilters[0].ConvertType);
            }
            else
            {
                _sqlPartAux = BuildAtrEval(atrIdFilters[0]);
            }

            string _sqlPart = string.Empty;
            if (atrIdFilters.Count == 1)
            {
                _sqlPart = "(SELECT pnginsid From BprInstAttributes WITH(NOLOCK) WHERE" + " (AtrId='" + SqlLiteralEscape(atrIdFilters[0].AttributeId) + "' AND " + _sqlPartAux + ")";
            }
            else
            {
                // The extra opening parentheses are closed by the "))" appended after the loop and
                // by the ") OR (" separators inside it.
                _sqlPart = "(SELECT pnginsid From BprInstAttributes WITH(NOLOCK) WHERE" + " (((AtrId='" + SqlLiteralEscape(atrIdFilters[0].AttributeId) + "' AND " + _sqlPartAux + ")";
                for (int i = 1; i < atrIdFilters.Count; i++)
                {
                    if (string.IsNullOrEmpty(atrIdFilters[i].Separator))
                    {
                        _sqlPartAux = this.SQLQuerySingleAttributeMakeEvalCondition(atrIdFilters[i].AttributeValue, atrIdFilters[i].EvalType, atrIdFilters[i].ConvertType);
                    }
                    else
                    {
                        _sqlPartAux = BuildAtrEval(atrIdFilters[i]);
                    }
                    // Relies on the Guid ordering from SQLQueryFilterMakeFromNode; equal Guids
                    // that were not adjacent would land in separate OR branches.
                    _sqlPart += atrIdFilters[i].guid == atrIdFilters[i - 1].guid ? " AND " : ") OR (";
                    _sqlPart = _sqlPart + "(AtrId='" + SqlLiteralEscape(atrIdFilters[i].AttributeId) + "' AND " + _sqlPartAux + ")";
                }
                _sqlPart = _sqlPart + "))";
            }
            if (piPngId > 0)
            {
                _sqlPart = _sqlPart + " AND (PngId=" + piPngId.ToString() + ")";
            }
            // The closing parenthesis ends the "(SELECT" opened in the fragment above, making it a
            // derived table under the given alias.
            _sqlPart = _sqlPart + ") AS " + pszTableName;

            return _sqlPart;
        }

        /// <summary>
        /// Splits the filter value on its one-character separator and ORs a LIKE per non-empty
        /// piece, so a row matches when its AtrValue contains any piece between pipe characters.
        /// Example: "A;B" with ";" gives ( AtrValue LIKE '%|A|%' OR AtrValue LIKE '%|B|%').
        /// </summary>
        private static string BuildAtrEval(InstanceFilterBE pFilter)
        {
            string EvalStr = string.Empty;
            // char.Parse requires Separator to be exactly one character; anything longer throws a
            // format error.
            string[] AtrValues = pFilter.AttributeValue.Split(char.Parse(pFilter.Separator));

            if (AtrValues != null)
            {
                foreach (string sep in AtrValues)
                {
                    // Empty pieces, from doubled or trailing separators, add no condition.
                    if (!string.IsNullOrEmpty(sep))
                    {
                        if (string.IsNullOrEmpty(EvalStr))
                        {
                            EvalStr = " AtrValue LIKE '%|" + SqlLiteralEscape(sep) + "|%'";
                        }
                        else
                        {
                            EvalStr = EvalStr + " OR AtrValue LIKE '%|" + SqlLiteralEscape(sep) + "|%'";
                        }
                    }
                }
            }

            // When every piece was empty, the condition falls back to matching an empty entry
            // between two pipes.
            if (string.IsNullOrEmpty(EvalStr))
            {
                EvalStr = " AtrValue LIKE '%||%'";
            }

            EvalStr = "(" + EvalStr + ")";

            return EvalStr;
        }

        /// <summary>
        /// Doubles single quotes so the text can sit inside a '...' SQL literal. A null input
        /// returns null, which C# string concatenation treats as empty text.
        /// </summary>
        private static string SqlLiteralEscape(string pszValue)
        {
            return pszValue == null ? null : pszValue.Replace("'", "''");
        }
    }
}
