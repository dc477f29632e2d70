using System.Xml.Serialization;
using System;
using JALREVIK.BPMSuite.Services.BPService.Data;
using JALREVIK.BPMSuite.Services.BPService.Data.Bases;
using JALREVIK.BPMSuite.Services.BPService.Entities;
using JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik;
using JalrevikAttributes = JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik.Attributes;
using JalrevikCQ = JALREVIK.BPMSuite.Services.BPService.Entities.JalrevikCQ;
using System.Runtime.Caching;

namespace JALREVIK.BPMSuite.Services.BPService.Components
{
	public class Instances
	{
		private static readonly object _sync = new object();

		/// <summary>
		/// Inserts the instance; when the definition brings PngInsId 0, the InsId held after the
		/// insert is copied into PngInsId and saved with a second write.
		/// </summary>
		public static BprInstances CreateNewInstance(JalrevikCQ.Definition poDef, int piVersionId, System.DateTime pdtDate)
		{
						
			var loBprInstances = new BprInstances();
			loBprInstances.PngId = poDef.PngId;
			loBprInstances.ProId = poDef.SubProId;
			
			//Cuando desde el exterior viene el pngInsId debe guardarse 
			//este valor en esta tabla, siempre y cuando se cree un nuevo proceso.
			//Si viene PngInsId = 0 debe actualizarlo luego de la grabacion con el insId
			loBprInstances.PngInsId = poDef.PngInsId;
			
			loBprInstances.VersionId = piVersionId;
			loBprInstances.InsDate = pdtDate;					
			DataRepository.BprInstancesProvider.Insert(loBprInstances);

			
			
			if (poDef.PngInsId == 0)
			{
				loBprInstances.PngInsId = loBprInstances.InsId;
				DataRepository.BprInstancesProvider.Save(loBprInstances);
			}						
				
			
			return loBprInstances;
		}

		public static JalrevikAttributes GetByPngIdVersionIdFromCache(int pngId, int versionId)
		{
			// Crear una clave para la caché
			string cacheKey = $"INSTANCES_GetByPngIdVersionId_{pngId}_{versionId}";
			int cachedMinutes = 5;

			// Obtener la instancia de la caché
			ObjectCache cache = MemoryCache.Default;

			// Intentar obtener las instancias desde la caché
			JalrevikAttributes attributes;
			// The lock covers only the read and the write; two callers that miss at the same time
			// may both load the attributes, and the last Set wins.
			lock (_sync)
			{
				attributes = (JalrevikAttributes)cache[cacheKey];
			}
		
			if (attributes == null)
			{
				// Configurar la expiración de la caché	
				CacheItemPolicy policy = new CacheItemPolicy
				{	
					AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(cachedMinutes) 
				};
		
				attributes = MessagesHelper.GetAttributesDef(DataRepository.BprBusinessProcessProvider.GetByPngIdVersionId(pngId, versionId).PngAttributes);
				lock (_sync)
				{
					cache.Set(cacheKey, attributes, policy);
				}

			}
			return attributes;

		}

		public static void AttributesCreateInstance(JalrevikCQ.Definition poDef, int piTrxId, int piVersionId)
		{
			BprInstAttributes loBprInstAttributes;

			// Rows are inserted only when the instance has no attributes yet; otherwise only the
			// attributes sent in poDef are updated.
			if (DataRepository.BprInstAttributesProvider.GetByPngInsId(poDef.PngInsId).Count == 0)
			{
				foreach (AttributesAttribute att in GetByPngIdVersionIdFromCache(poDef.PngId, piVersionId).Attribute)
				{
					loBprInstAttributes = new BprInstAttributes();
					loBprInstAttributes.AtrId = att.AtrId;

					//Inicializa el atributo con el valor inicial
					loBprInstAttributes.AtrValue = att.AtrInitialValue;
					
					//este metodo valida si es un campo select, y en este caso lo desarma
					if (!string.IsNullOrEmpty(loBprInstAttributes.AtrValue) && loBprInstAttributes.AtrValue.IndexOf("<select>") >= 0)
					    loBprInstAttributes.AtrValue = loBprInstAttributes.AtrValue.Substring(0, loBprInstAttributes.AtrValue.IndexOf("<select>"));
						
					if(att.AtrInitialExtendedValue.Data!=null)
						loBprInstAttributes.AtrExtendedValue = MessagesHelper.ObjectToByteArray(att.AtrInitialExtendedValue.Data);
					else
						loBprInstAttributes.AtrExtendedValue = MessagesHelper.ObjectToByteArray(string.Empty);
					
					//recorrer los atributos del paquete y setear el valor inicializado para el id de atributo comparado
					foreach (JalrevikCQ.Definition.Attribute a in poDef.Attributes)
					{
						// A value sent in the definition replaces both the initial value and the
						// extended value.
						if (a.AtrId == att.AtrId)
						{
							loBprInstAttributes.AtrValue = a.AtrValue;
							loBprInstAttributes.AtrExtendedValue = a.AtrExtendedValue.Data;

						}
					}

					loBprInstAttributes.PngInsId = poDef.PngInsId;
					loBprInstAttributes.PngId = poDef.PngId;
					loBprInstAttributes.UsrId = poDef.UsrId;
					DataRepository.BprInstAttributesProvider.Insert(loBprInstAttributes);
				}

				return;
			}

			//Recorrer los atributos del proceso y hacer busqueda de alguno que este inicializado
			//en el paquete. Si hay alguno iniciado entonces buscar el valor existente y hacer un
			//update. Si no existe entonces ya se habria hecho el insert del atributo con los valores inciales.
			foreach (JalrevikCQ.Definition.Attribute a in poDef.Attributes)
			{
				BprInstAttributesParameterBuilder loParamBldr = new BprInstAttributesParameterBuilder();
				loParamBldr.Append(BprInstAttributesColumn.PngInsId, poDef.PngInsId.ToString());
				loParamBldr.Append(BprInstAttributesColumn.AtrId, a.AtrId);

				// Every attribute in poDef must already have a row for this PngInsId, since the
				// first match is taken without a check.
				loBprInstAttributes = DataRepository.BprInstAttributesProvider.Find(loParamBldr)[0];
				loBprInstAttributes.AtrValue = a.AtrValue;
				loBprInstAttributes.AtrExtendedValue = a.AtrExtendedValue.Data;
				loBprInstAttributes.UsrId = poDef.UsrId;
				DataRepository.BprInstAttributesProvider.Save(loBprInstAttributes);
			}
		}

		#region Instance Duplicate

		public static int InstanceDuplicate(int pInsId)
		{

			// Passes an empty connection string.
			return InstanceDuplicate(pInsId,"");

		}


		public static int InstanceDuplicate(int pInsId, string pszCnnString)
		{

			int liInsIdNew = 0;
			int liTotalReg;


			BprInstances loBprInstances = DataRepository.BprInstancesProvider.GetByInsId(pInsId, 0, int.MaxValue, out liTotalReg);
			// Returns 0 when no instance has pInsId.
			if (liTotalReg > 0)
			{
				liInsIdNew = DataRepository.BprInstancesProvider.InstanceDuplicate(null, loBprInstances.PngId, loBprInstances.VersionId, loBprInstances.ProId, loBprInstances.PngInsId, loBprInstances.InsId, 0, pszCnnString);
			}

			loBprInstances = null;

			return liInsIdNew;

		}
		#endregion


		public static string InsOriginMake(int piPngInsId)
		{
			string szRet = string.Empty;

			// E.g. 57 gives <InsOrigin><Local><InsId>57</InsId></Local></InsOrigin>; the element
			// is named InsId but holds the PngInsId.
			szRet = string.Format("<InsOrigin><Local><InsId>{0}</InsId></Local></InsOrigin>", piPngInsId.ToString());

			return szRet;
		}
	}
}
