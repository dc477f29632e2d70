/*
 * Forwards requests to attach extended property sets, either to a profile or to a single user, to
 * an Engine instance that the caller supplies through the ProfAddProps property. That property
 * must be set before either method is called, since both methods dereference the field directly
 * and a null Engine would throw NullReferenceException.
 */
using Jalrevik.ProfAddProps;
using JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;
using BusinessLogic.UsrManager.Interfaces;

namespace BusinessLogic.UsrManager
{
    public class ProfAddPropsNET : IProfAddProps
    {
        #region "Variables Privadas"
        private Engine m_ProfAddProps;
        #endregion "Variables Privadas"

        #region "Propiedades"
        public Engine ProfAddProps
        {
            get { return m_ProfAddProps; }
            set { m_ProfAddProps = value; }
        }
        #endregion "Propiedades"

        #region "Implementacion de la Interfaz IProfAddProps"
        public void AddPropsSetByProf(string pProfId, ExtPropCollection pExtPropsCollection)
        {
            m_ProfAddProps.AddPropsSetByProf(pProfId, pExtPropsCollection);
        }
        public void AddPropsSetByUser(string pUserId, ExtPropCollection pExtPropsCollection)
        {
            m_ProfAddProps.AddPropsSetByUser(pUserId, pExtPropsCollection);
        }
        #endregion "Implementacion de la Interfaz IProfAddProps"
    }
}
