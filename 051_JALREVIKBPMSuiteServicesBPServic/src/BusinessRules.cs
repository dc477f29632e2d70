using System;
using System.Data;
using JALREVIK.BPMSuite.Services.BPService.Entities.Jalrevik;
using System.Xml;


namespace JALREVIK.BPMSuite.Services.BPService.Components
{

	using Elrevio.LorneZa.Helpers.Data;

	/// <summary>
	/// Turns a rule XML into the VBScript text for a robot dispatcher: one variable per condition
	/// that reads its attribute, an IF over all conditions, and a body that writes the result
	/// attribute to two databases.
	/// </summary>
	public class BusinessRules
	{	
			// para poder mantener la funcionalidad de business Rules en la etapa de cargar el diagrama y formatear el script que genera la evdgenerator 
			// recibe el xml con las condiciones, formatea por business rule y devuelve el script a ejecutar con los valores formateados
			public static string FormatBusinessRulesInScript(XmlDocument poXmlRules, string pszPngId, string pszActId,string pszPngInsId,string pszUsrId)
			{
				// la parte del medio del script en la evalcode es lo general para todas las business Rules
				// se la concatena al script generado.
				// de la semilla que llega en el atributo evaldata se replica el script y se remplazan valores para problimir el resultado.

				// struk busines rules
				//<conditions>
				//   <condition>
				//      <Parameters>
				//         <Attribute>A_GROUP</Attribute> : nombre del atributo en el proceso.
				//         <Variable>varintGR</Variable> : la variable generada que se usa para lo ejecucion de la regla.
				//         <Value>1</Value>  
				//         <Operator>equal</Operator>     
				//         <TypeValue>2</TypeValue>       : se resume en si o no el valor se concatena
				//         <BooleanOperator>AND</BooleanOperator> : el operador booleano AND OR.
				//      </Parameters>
				//         <Attribute>A_NIVEL</Attribute>
				//         <Variable>varintNI</Variable>
				//         <Value>1</Value>
				//         <Operator>equal</Operator>
				//         <TypeValue>2</TypeValue>
				//         <BooleanOperator>AND</BooleanOperator>
				//      </Parameters>
				//   </condition>
				//   <Result>
				//      <Attribute>A_FORMULARIOELECTRONICO</Attribute> : nombre del atributo que se setea si se cumple la regla 
				//      <Value>SI</Value> : valor que se setea al atributo si se cumple la regla
				//   </Result>
				//</conditions>

				string szAttNames = string.Empty;
				string szCommand = string.Empty;
				string szConectorWord = string.Empty;
				string szConnectorOperator = string.Empty;
				string szStrDelimiter = string.Empty;
				int i = 0;
				string szVarName=string.Empty;

				try
				{
					// The rule's conditions come from the stored procedure, keyed by the Id
					// element; a missing or non-numeric Id makes int.Parse throw, and the
					// exception reaches the caller.
					DataSet ds = DataHelper.SPExecuteDataSet(EService.Org0001_JALREVIK_BRules, "BR_Brules_GetAllConditions",int.Parse(poXmlRules.SelectSingleNode("//Id").InnerText));

					szAttNames = szAttNames + "\r\n";
					// Opens Sub Main here; the matching End Sub is the last line appended to
					// szCommand.
					szAttNames = szAttNames + "Sub Main '//Don't Clear" + "\r\n";

					//Como leer el xml con los valores para contruir el script
					foreach (XmlNode node in poXmlRules.SelectNodes("//Parameters")) 
					{
						//Se genera el codigo de la variable que va a guarda el valora del atributo, que van a comparar las bussines rules
						//Como la variable que va a guardar el valor de newtrxdata se va repitiendo siempre la sobreescribe
						//se realiza un chek de nombre por secuencia de evaluacion para obtener un nombre unico de variables.
						
						i = i + 1;						
						// The counter suffix keeps names unique when one attribute is tested more
						// than once, e.g. A_GROUP in conditions 1 and 3 gives strA_GROUP1 and
						// strA_GROUP3.
						szVarName = "str"+ node.SelectSingleNode("Attribute").InnerText   + i.ToString();
						szAttNames = szAttNames + "\r\n" + "'variable de atributo" + "\r\n" + "Dim " + szVarName;		
						szAttNames = szAttNames + "\r\n" + szVarName + " = objTorvaTra.AttributeGetValue(TrxId, "+'"'+EscapeVbsString(node.SelectSingleNode("Attribute").InnerText) + '"' + ")" + "\r\n";										
					
						// The generated name is written back into the caller's XmlDocument so the
						// second loop can read it from the Parameters node at the same position.
						XmlElement variableNode = poXmlRules.CreateElement("Variable");
						variableNode.InnerText = szVarName;
						//inserto el objeto del recorset adentro del xml
						node.AppendChild(variableNode);

					}


					// Reset so that i - 1 in the next loop is the index of the Parameters node
					// paired with row x.
					i = 0;

					// Rows are paired with Parameters nodes by position, so comparisons are only
					// emitted when both counts match; otherwise nothing goes between IF and THEN.
					if (ds.Tables.Count > 0 && poXmlRules.SelectNodes("//Parameters").Count == ds.Tables[0].Rows.Count)
					{						
						for (int x = 0; x < ds.Tables[0].Rows.Count; x++)
						{
							
							i = i + 1;

							//cargar el nombre del atributo correspondiente
							szVarName = poXmlRules.SelectNodes("//Parameters").Item(i - 1).SelectSingleNode("Variable").InnerText;
								
							// Column 4 of the row picks the delimiter: "1" writes the value bare,
							// and any other value wraps it in double quotes.
							switch (ds.Tables[0].Rows[x].ItemArray[4].ToString())
							{
								case "1":

									//es una cadena
									szStrDelimiter = "";
									break;
									
								case "2":	//es un numero
									szStrDelimiter = '"'.ToString();
									break;
									
								default:
									//es un numero
									szStrDelimiter = '"'.ToString();
									break;
									
							}

							//Configuracion del operador "equal","distinct", "minusequal","greaterequal","minus","greater"
							switch (ds.Tables[0].Rows[x].ItemArray[1].ToString().ToLower().Trim())
							{
								case "equal":

									szConnectorOperator="=";
									break;
									
								case "distinct":
									
									szConnectorOperator="<>";
									break;
									
								case "minusequal":
									
									szConnectorOperator="<=";
									break;
									
								case "greaterequal":
									
									szConnectorOperator=">=";
									break;
									
								case "minus":
									
									szConnectorOperator="<";
									break;
									
								case "greater":
									
									szConnectorOperator=">";
									break;
									
								// An unknown or empty operator name falls back to equality.
								default:
									
									szConnectorOperator="=";
									break;

							}

							//Configuracion del operador "and","or"
							if (i == 1)
							{
								//'es el primero no corresponde poner un conector and or entre las conparaciones
								szConectorWord = "";
							}
							else
							{
								// The connector comes from the current row and goes before its own
								// comparison, so the first row's column 3 is never used; an
								// unknown value becomes AND.
								switch (ds.Tables[0].Rows[x].ItemArray[3].ToString().ToLower().Trim())
								{
									case "and":

										szConectorWord=" AND ";
										break;
									
									case "or":
									
										szConectorWord=" OR ";
										break;
									
									default:
									
										szConectorWord=" AND ";
										break;
								}
							}									
					
							// Only quoted values get their double quotes doubled; a bare value is
							// inserted exactly as stored.
							string szRuleValue = ds.Tables[0].Rows[x].ItemArray[2].ToString();
							if (szStrDelimiter.Length > 0)
								szRuleValue = EscapeVbsString(szRuleValue);
							// For row 2 with variable strA_NIVEL2, operator equal, a quote
							// delimiter and value 1, this appends ` AND  strA_NIVEL2 ="1" `.
							szCommand = szCommand + szConectorWord  + " " + szVarName + " "+ szConnectorOperator + szStrDelimiter + szRuleValue +  szStrDelimiter +  " ";
						
						}
					}

					// THEN closes the IF keyword, which is only added in the return statement.
					szCommand = szCommand + " " + "THEN" + "\r\n";
					//****************insterto Seteo de atributo

					szCommand = szCommand + " " + "'aca va el seteo del atributo correspondiente con el valor TRUE" + "\r\n";
					szCommand = szCommand + "    " + "Dim sSql \t' As  string ' variable para las consultas sql" + "\r\n";
					szCommand = szCommand + "    " + "Dim oRs \t' Recorset donde guardo el resultado de la consutla" + "\r\n";
					szCommand = szCommand + "    " + "Dim cnn  \t' As ADODB.Connection" + "\r\n";
					szCommand = szCommand + "    " + "Dim cm   \t' As JalrevikCnnManager.Engine" + "\r\n";
					szCommand = szCommand + "    " + "Dim cmd     ' As ADODB.Command" + "\r\n\r\n";

					szCommand = szCommand + "    " + "Dim lngPngInsId          " + "\r\n";
					szCommand = szCommand + "    " + "'lngPngInsId  = objTorvaTra.AttributeGetValue (trxid, " +'"'+"InsId"+'"' + ")            " + "\r\n\r\n";

					szCommand = szCommand + "    " + "'me conecto a la base de datos para buscar el valor" + "\r\n";
				
					// This connection uses the DigitalGate connection string and runs the
					// attribute stored procedure; the one opened later uses BAM and runs the
					// UPDATE.
					szCommand = szCommand + "\t" + "Set cnn = createobject (" +'"'+"ADODB.Connection"+'"' + ")" + "\r\n";
					szCommand = szCommand + "        " + "cnn.CursorLocation = 3" + "\r\n";
					szCommand = szCommand + "        " + "Set cm = createobject (" +'"'+"JalrevikCnnManager.Engine"+'"' + ")" + "\r\n";
					szCommand = szCommand + "        " + "cnn.Open cm.GetCnnString("+'"'+"DigitalGate"+'"' +")" + "\r\n\r\n";

					//actualizo el atributo de forma directa los sp
					szCommand = szCommand + "   Set cmd = CreateObject(" + '"' + "ADODB.Command" + '"' + ")" + "\r\n" + "\t\t"; 
					szCommand = szCommand + "Set cmd.ActiveConnection = cnn" + "\r\n" + "\t\t";
					szCommand = szCommand + "cmd.CommandType = 4 " + '\'' + "adCmdStoredProc" + "\r\n" + "\t\t";
					szCommand = szCommand + "cmd.CommandText = " + '"' + "BPE_AT_AttributeSetValue" + '"' + "\r\n" + "\t\t";
					// pszPngInsId is written unquoted, so it reaches the script as a numeric
					// literal.
					szCommand = szCommand + "cmd.Parameters(" + '"' + "@pPngInsId" + '"' + ") =  " + pszPngInsId+" \r\n" + "\t\t";
					// Attribute, value and user go into quoted VBScript literals, so their double
					// quotes are doubled.
					szCommand = szCommand + "cmd.Parameters(" + '"' + "@pAtrId" + '"' + ") = " + '\"' + EscapeVbsString(poXmlRules.SelectSingleNode("//Result/Attribute").InnerText) + '\"' + "\r\n" + "\t\t";
					szCommand = szCommand + "cmd.Parameters(" + '"' + "@pAtrValue" + '"' + ") = " + '\"' + EscapeVbsString(poXmlRules.SelectSingleNode("//Result/Value").InnerText) + '\"' + "\r\n" + "\t\t";
					szCommand = szCommand + "cmd.Parameters(" + '"' + "@pUsrId" + '"' + ") = " + '\"' + EscapeVbsString(pszUsrId) + '\"' + "\r\n" + "\t\t";
					szCommand = szCommand + "cmd.Execute" + "\r\n" + "\t\t";
					szCommand = szCommand + "Set cmd = Nothing" + "\r\n\r\n";
	
					// These lines end up as comments inside the generated script, not in this C#
					// code.
					szCommand = szCommand + "'" + " Esta consulta funciona solamente en versiones 4.5.8 EP1 o superior" + "\r\n" + "\t\t";
					szCommand = szCommand + "'" + " lo ideal seria que esto sea un store procedure" + "\r\n" + "\t\t";
					szCommand = szCommand + "'" + " Actualizo el valor el atributo para ese pngInsId en la base jalrevikAnalyze" + "\r\n" + "\t\t";
					// pszPngId is appended to the table name, e.g. PngId 12 targets table
					// proceso12.
					szCommand = szCommand + "ssql=" + '\"' + "UPDATE proceso" + pszPngId + '\"' + " & _" + "\r\n" + "\t\t";
					// The value sits in a SQL literal inside a VBScript literal, so single quotes
					// are doubled for SQL first and double quotes for VBScript after, e.g. O'Brien
					// becomes O''Brien.
					szCommand = szCommand + " " + '\"' +" SET Att_" + EscapeVbsString(poXmlRules.SelectSingleNode("//Result/Attribute").InnerText) + " = " + "'" + EscapeVbsString(poXmlRules.SelectSingleNode("//Result/Value").InnerText.Replace("'", "''")) + "'" + " "  + '\"' + " & _" + "\r\n" + "\t\t";
					szCommand = szCommand + " " + '\"' +" WHERE PngInsId = " + pszPngInsId + '\"' + " & _" + "\r\n" + "\t\t";
					szCommand = szCommand + " " + '\"' +" AND ActId = " + pszActId + '\"' + " " + "\r\n" + "\t\t";
					szCommand = szCommand + "\r\n" + "\t\t";
					szCommand = szCommand + "'me conecto a la base de datos Analyze" + "\r\n" + "\t\t";
					szCommand = szCommand + "Set cnn = createobject (" +'"'+"ADODB.Connection"+'"' + ")" + "\r\n";
					szCommand = szCommand + "\t       cnn.CursorLocation = 3" + "\r\n";
					szCommand = szCommand + "\t       Set cm = createobject (" +'"'+"JalrevikCnnManager.Engine"+'"' + ")" + "\r\n";
					szCommand = szCommand + "\t       cnn.Open cm.GetCnnString("+'"'+"BAM"+'"' +")" + "\t    \t\t" + "\r\n" + "\t\t";
					szCommand = szCommand + "set oRs = cnn.Execute (sSql)" + "\r\n" + "\t\t";
					szCommand = szCommand + "cnn.close" + "\r\n\r\n";

					// Only the two writes are inside the IF; the Set ... Nothing cleanup below
					// runs whether or not the rule matched.
					szCommand = szCommand + "END IF" + "\r\n";

					szCommand = szCommand + "\r\n";
					szCommand = szCommand + "    " + "Set cm \t= Nothing" + "\r\n";
					szCommand = szCommand + "    " + "Set oRs\t= Nothing" + "\r\n";
					szCommand = szCommand + "    " + "Set cnn = Nothing" + "\r\n";
					szCommand = szCommand + "End Sub" + "\r\n";
				}
				catch
				{
					throw;
				}
					

				// Final order: Sub header and variable reads, then IF, then conditions, THEN,
				// body, END IF and End Sub.
				return szAttNames + "\r\n" + "IF " + szCommand ;
		}

		// duplica las comillas dobles para incluir el texto dentro de un literal de cadena del script
		private static string EscapeVbsString(string pszValue)
		{
			// null becomes empty; otherwise each double quote is doubled, e.g. say "hi" becomes
			// say ""hi"".
			return pszValue == null ? string.Empty : pszValue.Replace("\"", "\"\"");
		}

		// funcion que formatea la condicion de evaluacion y utiliza la sintaxis de Business Rules
		public static string FormatBusinessRulesInCondition(string pszEvalCod)
		{
			// Replaces the BRULEOPE("key") and BRULE("key") placeholders in pszEvalCod with each
			// condition's operator and value; text without the '*Rule Id = marker is returned
			// unchanged.
			string szRuleId = string.Empty;
			string szOperator = string.Empty;
			string szStrDelimiter = string.Empty;
			string szBusinessRuleKey = string.Empty;
			string szBusinessRuleOpKey = string.Empty;
			int liIdx = -1;
			int liEndIdx = -1;

			try
			{
				//conpruebo que e: ' *Rule Id = y lo recupero si es mayor que -1
				liIdx = pszEvalCod.IndexOf("'*Rule Id =");
				if (liIdx != -1)
				{

					//busco el valor de la regla
					szRuleId = pszEvalCod.Substring(liIdx + 11, 10);
					szRuleId = szRuleId.Replace("*", "").Replace("'/", "").Trim();

					szRuleId = szRuleId.Replace("\r", "").Replace("\n", "").Replace("/", "").Trim();

					DataSet ds = DataHelper.SPExecuteDataSet(EService.Org0001_JALREVIK_BRules, "BR_Brules_GetAllConditions", int.Parse(szRuleId));

					if (ds.Tables.Count > 0)
					{
						for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
						{
							// Column 0 of the row is the key placeholders are matched on, e.g. a
							// row with key 7 fills BRULE("7") and BRULEOPE("7").
							szBusinessRuleKey = "BRULE(" + '"' + ds.Tables[0].Rows[j].ItemArray[0].ToString() + '"' + ")";
							szBusinessRuleOpKey = "BRULEOPE(" + '"' + ds.Tables[0].Rows[j].ItemArray[0].ToString() + '"' + ")";

							switch (ds.Tables[0].Rows[j].ItemArray[4].ToString())
							{
								case "1":

									//Es un STRING
									szStrDelimiter = "";
									break;
								case "2":
									//es un number
									szStrDelimiter = '"'.ToString();
									break;
								default:
									//por defecto lo trato como un string
									szStrDelimiter = '"'.ToString();
									break;
							}

							switch (ds.Tables[0].Rows[j].ItemArray[1].ToString().ToLower().Trim())
							{
								case "equal":

									szOperator = "=";
									break;
								case "distinct":
									szOperator = "<>";
									break;
								case "minusequal":
									szOperator = "<=";
									break;
								case "greaterequal":
									szOperator = ">=";
									break;
								case "minus":
									szOperator = "<";
									break;
								case "greater":
									szOperator = ">";
									break;
								default:
									szOperator = "=";
									break;

							}
							//Operador
							liIdx = pszEvalCod.IndexOf(szBusinessRuleOpKey);
							if (liIdx != -1)
							{
								liEndIdx = pszEvalCod.IndexOf(")", liIdx);
								if (liEndIdx != -1)
								{
									pszEvalCod = pszEvalCod.Remove(liIdx, liEndIdx - liIdx + 1);
									pszEvalCod = pszEvalCod.Insert(liIdx, szOperator);
								}
							}

							//Valor
							liIdx = pszEvalCod.IndexOf(szBusinessRuleKey);
							if (liIdx != -1)
							{
								liEndIdx = pszEvalCod.IndexOf(")", liIdx);
								if (liEndIdx != -1)
								{
									pszEvalCod = pszEvalCod.Remove(liIdx, liEndIdx - liIdx + 1);
									string szRuleValue = ds.Tables[0].Rows[j].ItemArray[2].ToString();
									// Same delimiter rule as in the script: double quotes are
									// doubled only when the value is wrapped in them.
									if (szStrDelimiter.Length > 0)
										szRuleValue = EscapeVbsString(szRuleValue);
									pszEvalCod = pszEvalCod.Insert(liIdx, szStrDelimiter + szRuleValue + szStrDelimiter);
								}
							}
						}
					}
				}
			}
			catch
			{
				throw;
			}

			return pszEvalCod;
		}

	}
}
