/*
 * Chooses the value editor control for one property-grid row. The PropertyItem overload first uses
 * an EditorAttribute on the property if its type name resolves. Otherwise it asks the Type
 * overload for an editor for the property's type. The Type overload tests an ordered list of
 * types, returns the editor for the first match, and falls back to a string editor. Because the
 * first match wins, the order of the checks matters.
 */
using System;
using System.Windows.Controls;
using Jalrevik.Forms.FrontEnd.Silverlight.ServiceDispatcher;
using System.Windows.Browser;

namespace Jalrevik.Forms.FrontEnd.Silverlight.UserControls {
    public static class EditorService {

        public static ValueEditorBase GetEditor(PropertyItem propertyItem , PropertyGridLabel label) {
            if (propertyItem == null)
                throw new ArgumentNullException("propertyItem");


            // If there is an Attribute override it
            EditorAttribute customEditorAttribute = propertyItem.GetAttribute<EditorAttribute>();

            if (customEditorAttribute != null) {
                // Passing false makes an unresolvable name return null instead of throwing, so the
                // lookup by property type runs instead.
                Type editorType = Type.GetType(customEditorAttribute.EditorTypeName, false);
                if (editorType != null) {
                    // The editor type needs a public constructor taking (PropertyGridLabel,
                    // PropertyItem) in that order. If the created object is not a ValueEditorBase,
                    // null is returned here and there is no fallback.
                    return Activator.CreateInstance(editorType, label, propertyItem) as ValueEditorBase;
                }
            }

            // Return base type Editor (i.e. IEntityWithRelations). This allows custom behavior and
            // render for properties.
            Type type = propertyItem.PropertyType;
            ValueEditorBase editor = GetEditor(type, label, propertyItem);

            while (editor == null && type.BaseType != null) {
                type = type.BaseType;
                editor = GetEditor(type, label, propertyItem);
            }
            return editor;

        }

        public static ValueEditorBase GetEditor(Type propertyType, PropertyGridLabel label , PropertyItem property) {

            // Enum and DateTime are value types, so their checks must come before the general
            // ValueType check, or they would get a plain string editor.
            if (typeof(bool).IsAssignableFrom(propertyType)) {
                return new BooleanValueEditor(label , property);
            }

            if (typeof(Enum).IsAssignableFrom(propertyType)) {
                return new EnumValueEditor(label, property);
            }

            if (typeof(DateTime).IsAssignableFrom(propertyType)) {
                return new DateTimeValueEditor(label, property);
            }

            if (typeof(String).IsAssignableFrom(propertyType)) {
                //logica especial para el default value que sea de tipo fecha
                if (property.DisplayName == "calendarDefaultValue") {
                    if (property.Value == null) {
                        property.Value = "";
                    }
                    return new DefaultValueDateEditor(label, property);                   
                }
                return new StringValueEditor(label, property);
            }

            // Any remaining value type, such as int or decimal, is edited as text.
            if (typeof(ValueType).IsAssignableFrom(propertyType)) {
                return new StringValueEditor(label, property);
            }

            // Each of these types gets a ConfigWndValueEditor that hosts a newly created
            // configuration control. A new control is made on every call.
            if (typeof(Formula).IsAssignableFrom(propertyType)) {
                return new ConfigWndValueEditor(label, property, new UC_Formulas());
            }
            if (typeof(Visibilidad).IsAssignableFrom(propertyType)) {
                return new ConfigWndValueEditor(label, property, new UC_VisibilidadCondicionada());
            }
            if (typeof(Validacion).IsAssignableFrom(propertyType)) {
                return new ConfigWndValueEditor(label, property, new UC_Validaciones());
            }
            if (typeof(GrillaConfigEntity).IsAssignableFrom(propertyType)) {
                return new ConfigWndValueEditor(label, property, new UC_GrillaConfiguracion());
            }
            if (typeof(OrigenDeDatosTablaBE).IsAssignableFrom(propertyType)) {
                return new OrigenDatosValueEditor(label, property);
            }
            if (typeof(AtributoBE).IsAssignableFrom(propertyType)) {
                return new AtributosCamposValueEditor(label, property);
            }
            if (typeof(ConfiguracionCombo).IsAssignableFrom(propertyType)) {
                // This configuration control is the only one here that receives the property item.
                return new ConfigWndValueEditor(label, property, new UC_ListaDesplegableConfiguracion(property));
                 
            }
            if (typeof(BusquedaConfigEntity).IsAssignableFrom(propertyType)) {
                return new ConfigWndValueEditor(label, property, new UC_BusquedaConfiguracion());
            }
            if (typeof(ComentarioEntity).IsAssignableFrom(propertyType)) {
                return new ConfigWndValueEditor(label, property, new UC_Comentarios());
            }
            if (typeof(DestinoDeDatosEntity).IsAssignableFrom(propertyType)) {               
                return new ConfigWndValueEditor(label, property, new UC_DestinoDeDatos());
            }
            return new StringValueEditor(label, property); // Default

        }

    }
}
