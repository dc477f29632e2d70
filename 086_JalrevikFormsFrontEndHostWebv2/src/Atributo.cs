/*
 * Plain data holders: a class of settable properties with several optional int ids, and a
 * three-value enum whose name matches the class's string TipoAtributo property but is not that
 * property's type.
 */
namespace Jalrevik.Forms.FrontEnd.Host.Web.v2
{
public class Atributo
{
    public int IdAtributo{get;set;}
    public int? IdOrigenDeDatosTabla{get;set;}
    public int? IdAtributoRelacionado{get;set;}
    public int? IdAtributoRelacionadoOriginal{get;set;}
    public string Nombre{get;set;}
    public string TipoDeDato{get;set;}
    public int EsClavePrimaria{get;set;}
    public int Identidad{get;set;}
    public int PermiteNulo{get;set;}
    public int? IdProceso{get;set;}
    public string TipoAtributo{get;set;}
}

public enum TipoAtributo
{
    Tabla,
    Vista,
    Jalrevik
}
}
