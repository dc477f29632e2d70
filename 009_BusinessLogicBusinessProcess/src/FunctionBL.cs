/*
 * Reads a function's stored definition by id, turns it into a FunctionBE and fills in its type and
 * its package. GetFunction checks the id, runs the CNM_EN_FncGetOne stored procedure, decodes the
 * returned bytes as UTF-16 XML and hands the root node to XmlFunctionTranslator. The translated
 * type is then replaced by the matching entry from the list that the COM function interface
 * returns. The package is replaced by a second query on the same open connection. GetFunction uses
 * m_oComFunction, so it needs the constructor that supplies the COM interfaces.
 */
using Elrevio.LorneZa.Helpers.Serialization;
using System;
using System.Linq;
using System.Xml;
using ResourceAccess.Common;
using BusinessLogic.BusinessProcess.XmlTranslators;
using BusinessLogic.BusinessProcess.Exceptions;
using BusinessLogic.Common.Exceptions;
using System.Collections.Generic;
using BusinessEntities.BusinessProcess.Function;
using JALREVIK.BPMSuite.Common.LantaNix;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using System.Text;
using System.Data;
using Dapper;

namespace BusinessLogic.BusinessProcess
{
    public class FunctionBL : BusinessLogic.Common.BaseBL
    {
        #region "Constructores y destructor"

        /// <summary>
        /// Set only by the parameterised constructor, so it is null after the parameterless one,
        /// and GetFunction would then fail when it asks for the type list.
        /// </summary>
        private IInterfazCOM m_oComFunction;
        private IInterfazCOM m_oComPackage;

        /// <summary>
        /// Constructor sin parámetros
        /// </summary>
        public FunctionBL()
            : base()
        {
        }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="pszLanguageId">Identificador de lenguaje para mensajes multilenguaje.</param>
        /// <param name="poIComFunction">Interfaz de comuinicación con COM function.</param>
        /// <param name="poIComPackage">Interfaz de comuinicación con COM package.</param>
        public FunctionBL
            (string pszLanguageId,
            IInterfazCOM poIComFunction,
            IInterfazCOM poIComPackage
            )
            : base(pszLanguageId)
        {
            m_oComFunction = poIComFunction;
            m_oComPackage = poIComPackage;
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~FunctionBL()
        {
            // Nullear las referencias de los objetos utilizados
            this.m_oComFunction = null;
            this.m_oComPackage = null;
        }
        #endregion

        #region "Métodos Públicos"

        /// <summary>
        /// Obtiene la definición una función.
        /// </summary>
        /// <param name="piFunctionId">Función.</param>
        /// <returns>Función con su definición</returns>
        public FunctionBE GetFunction
            (int piFunctionId)
        {
            // Rejects ids below 1 before any connection is opened.
            ValidacionesGenerales(piFunctionId);

            XmlDocument ofuncion = new XmlDocument();
            XmlNode oFunctionNode = null;

            using (IDbConnection db = BaseDAC.GetConnection())
            {
                // Dapper returns dynamic rows, so FncDefinition is read by column name, and a
                // missing row gives null.
                dynamic function = db.Query("CNM_EN_FncGetOne", new { FncId = piFunctionId }, commandType: System.Data.CommandType.StoredProcedure).FirstOrDefault();

                if (function != null && function.FncDefinition != null)
                {
                    byte[] ompackage = null;

                    // When the last byte is not zero, the bytes are copied into a buffer one byte
                    // longer, so the decoded data always ends in a zero byte. For example, 6 bytes
                    // ending in 0x3E give a 7-byte buffer whose last byte is 0.
                    if (function.FncDefinition[function.FncDefinition.Length - 1] != 0)
                    {
                        ompackage = new byte[(int)(function.FncDefinition.Length + 1)];

                        ((byte[])function.FncDefinition).CopyTo(ompackage, 0);
                    }
                    else
                    {
                        ompackage = function.FncDefinition;
                    }

                    // Encoding.Unicode is UTF-16 little-endian, so the stored definition is read
                    // as UTF-16 text.
                    ofuncion.LoadXml(Encoding.Unicode.GetString(ompackage));
                    oFunctionNode = ofuncion.DocumentElement;
                }

                //Valida contra la estructura guardada en base de datos.
                ValidacionesGenerales(oFunctionNode, piFunctionId);

                // At this point oFunctionNode is known to be non-null, because the check above
                // throws FunctionNotExistsException when the row or its definition is missing.
                FunctionBE oBusinessEntityfncPkg = XmlFunctionTranslator.TranslateXml(oFunctionNode);

                XmlNode nodeTypes = m_oComFunction.InvokeXml("FncTypesGetAll");

                // The translated type is kept as is when COM returns no node or when the function
                // has no type id.
                if (nodeTypes != null && !string.IsNullOrEmpty(oBusinessEntityfncPkg.Type.Id))
                {
                    // The XPath picks the first CnnType child whose CnnTypeId text equals the
                    // function's type id.
                    var type = XmlFunctionTranslator.TranslateTypeXml(nodeTypes.SelectSingleNode("CnnType[CnnTypeId='" + oBusinessEntityfncPkg.Type.Id + "']"));

                    oBusinessEntityfncPkg.Type = type;
                }

                // A package id of 0 or less means no package is looked up, and the translated
                // package is kept.
                if (oBusinessEntityfncPkg.Package.PkgId > 0)
                {
                    XmlDocument opkg = new XmlDocument();
                    XmlNode oPackageNode = null;

                    dynamic packageData = db.Query("CNN_PK_PackageGetOne", new { PkgId = oBusinessEntityfncPkg.Package.PkgId }, commandType: System.Data.CommandType.StoredProcedure).FirstOrDefault();

                    if (packageData != null && packageData.PkgDefinition != null)
                    {
                        byte[] ompackage = null;

                        // This uses the same trailing-zero handling as the function definition
                        // above.
                        if (packageData.PkgDefinition[packageData.PkgDefinition.Length - 1] != 0)
                        {
                            ompackage = new byte[(int)(packageData.PkgDefinition.Length + 1)];

                            ((byte[])packageData.PkgDefinition).CopyTo(ompackage, 0);
                        }
                        else
                        {
                            ompackage = packageData.PkgDefinition;
                        }

                        opkg.LoadXml(Encoding.Unicode.GetString(ompackage));
                        oPackageNode = opkg.DocumentElement;
                    }

                    // oPackageNode is still null here when the package row or its definition is
                    // missing.
                    PackageBE package = XmlFunctionTranslator.TranslatePackageXml(oPackageNode);
                    oBusinessEntityfncPkg.Package = package;
                }

                return oBusinessEntityfncPkg;
            }
        }

        #endregion

        #region "Métodos Privados"
        /// <summary>
        /// Ids must be 1 or greater, so 0 and negative ids raise InvalidParameterException.
        /// </summary>
        private void ValidacionesGenerales(int piFunctionId)
        {
            if (piFunctionId < 1)
                throw new InvalidParameterException(GetString("InvalidParameter_Greater_0", "FunctionId"));

        }

        /// <summary>
        /// A null node means either no row was found or its definition column was null.
        /// </summary>
        private void ValidacionesGenerales(XmlNode poFunctionNode, int piFunctionId)
        {
            if (poFunctionNode == null)
                throw new FunctionNotExistsException(String.Format(GetString("FunctionNotExists") + ". FncId:{0}.", piFunctionId));
        }

        #endregion
    }
}
