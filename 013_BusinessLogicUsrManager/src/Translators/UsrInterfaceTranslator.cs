/*
 * Converts between user-manager business entities, common entities and DataTables. The two
 * TranslateUser overloads copy the same thirteen properties in opposite directions, and
 * TranslateToVerticals maps VerticalBE items one by one. The DataTable readers build entities row
 * by row from named columns: TraslateToListUsers gives a flat user list, while
 * TraslateToListOrgUoProfs folds rows into an organization, Uo and profile tree. It does this by
 * noticing where OrgId or UoId changes from one row to the next, so the rows must already be
 * grouped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Common = JALREVIK.BPMSuite.Common.Entities;
using BusinessEntities.UsrManager.OrgUoProf;
using BusinessEntities.UsrManager.UserOrgUo;
using UserOrgUo = JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
using Vertical = JALREVIK.BPMSuite.Common.Entities.UserManagerVertical;
using BusinessLogic.UsrManager.Exceptions;
using ExtProp = JALREVIK.BPMSuite.Common.Entities.UserManagerExtProp;
using User = JALREVIK.BPMSuite.Common.Entities.UserManagerUser;

namespace BusinessLogic.UsrManager.Translators
{
    public static class UsrInterfaceTranslator
    {
        /// <summary>
        /// Plain property copy into a new common User, including UsrPwd and UsrPicture; a null
        /// pUserBE throws NullReferenceException.
        /// </summary>
        public static User.User TranslateUser(UserBE pUserBE)
        {
            return new User.User
            {
                UsrDate = pUserBE.UsrDate,
                UsrDateUtc = pUserBE.UsrDateUtc,
                UsrDefinition = pUserBE.UsrDefinition,
                UsrEMail = pUserBE.UsrEMail,
                UsrFirstName = pUserBE.UsrFirstName,
                UsrGender = pUserBE.UsrGender,
                UsrId = pUserBE.UsrId,
                UsrLastName = pUserBE.UsrLastName,
                UsrLastUpdate = pUserBE.UsrLastUpdate,
                UsrLastUpdateUtc = pUserBE.UsrLastUpdateUtc,
                UsrPicContentType = pUserBE.UsrPicContentType,
                UsrPicture = pUserBE.UsrPicture,
                UsrPwd = pUserBE.UsrPwd

            };
        }

        /// <summary>
        /// Mirror of the overload above, so a property added to one mapping must also be added to
        /// the other.
        /// </summary>
        public static UserBE TranslateUser(User.User pUser)
        {
            return new UserBE
            {
                UsrDate = pUser.UsrDate,
                UsrDateUtc = pUser.UsrDateUtc,
                UsrDefinition = pUser.UsrDefinition,
                UsrEMail = pUser.UsrEMail,
                UsrFirstName = pUser.UsrFirstName,
                UsrGender = pUser.UsrGender,
                UsrId = pUser.UsrId,
                UsrLastName = pUser.UsrLastName,
                UsrLastUpdate = pUser.UsrLastUpdate,
                UsrLastUpdateUtc = pUser.UsrLastUpdateUtc,
                UsrPicContentType = pUser.UsrPicContentType,
                UsrPicture = pUser.UsrPicture,
                UsrPwd = pUser.UsrPwd

            };
        }

        /// <summary>
        /// Creates one Vertical per item, copying Description, Id and UserType in input order; an
        /// empty list yields an empty Verticals, and a null list throws in the foreach.
        /// </summary>
        public static Vertical.Verticals TranslateToVerticals(List<VerticalBE> pListVerticalBE)
        {
            Vertical.Vertical _Vertical = null; 
            Vertical.Verticals _Verticals = null; 

            _Verticals = new Vertical.Verticals();
            foreach (VerticalBE _VerticalBE in pListVerticalBE)
            {
                _Vertical = new Vertical.Vertical();
                _Vertical.Description = _VerticalBE.Description;
                _Vertical.Id = _VerticalBE.Id;
                _Vertical.UserType = _VerticalBE.UserType;

                _Verticals.Add(_Vertical);
            }
            return _Verticals;
        }

        /// <summary>
        /// Fills only UsrId, UsrFirstName, UsrLastName, UsrGender and UsrEMail; a DBNull cell
        /// becomes an empty string through ToString, and a missing column makes the row indexer
        /// throw ArgumentException.
        /// </summary>
        public static List<UserBE> TraslateToListUsers(DataTable pDtUsers)
        {
            List<UserBE> _ListUsers = null;
            UserBE _UserBE = null;

            try
            {
                _ListUsers = new List<UserBE>();
                foreach (DataRow _Row in pDtUsers.Rows)
                {
                  _UserBE = new UserBE();

                  _UserBE.UsrId = _Row["UsrId"].ToString();
                  _UserBE.UsrFirstName = _Row["UsrFirstName"].ToString();
                  _UserBE.UsrLastName = _Row["UsrLastName"].ToString();
                  _UserBE.UsrGender = _Row["UsrGender"].ToString();
                  _UserBE.UsrEMail = _Row["UsrEMail"].ToString();

                  _ListUsers.Add(_UserBE);
                }
                return _ListUsers;
            }
            catch
            {
                throw;
            }
            finally
            {
                // The return value is taken before finally runs, so clearing these locals does not
                // change what the caller receives.
                _ListUsers = null;
                _UserBE = null;
            }
        }
        #region OrgUoProfBE
        /// <summary>
        /// Example: rows (O1,U1,P1), (O1,U1,P2), (O1,U2,P3), (O2,U2,P4) give O1 with U1 {P1,P2} and
        /// U2 {P3}, then O2 with U2 {P4}. A group that shows up again later becomes a second entry,
        /// and an empty table returns an empty list.
        /// </summary>
        public static List<OrgUoProfBE> TraslateToListOrgUoProfs(DataTable pDtOrg)
        {
            List<OrgUoProfBE> _ListOrgUoProf = new List<OrgUoProfBE>();
            List<UoProfBE> _ListUoProf = new List<UoProfBE>();
            List<ProfBE> _ListProf = new List<ProfBE>();
            OrgUoProfBE _OrgUoProfBE = null;
            UoProfBE _UoProfBE = null;
            ProfBE _ProfBE = null;
            // These hold the previous row's values; the i != 0 tests below keep the first row from
            // closing a group that has not started yet.
            string _OrgId = string.Empty;
            string _OrgDescription = string.Empty;
            string _UoId = string.Empty;
            string _UoDescription = string.Empty;

            try
            {
                for (int i = 0; i < pDtOrg.Rows.Count; i++)
                {
                    // Same UoId under a new OrgId still has to close the Uo, because the next test
                    // only sees UoId changes; in the example this closes O1's U2 {P3}.
                    if (pDtOrg.Rows[i]["UoId"].ToString().Equals(_UoId) && !pDtOrg.Rows[i]["OrgId"].ToString().Equals(_OrgId))
                    {
                        _UoProfBE = new UoProfBE();
                        _UoProfBE.UoId = _UoId;
                        _UoProfBE.UoDescription = _UoDescription;
                        _UoProfBE.ListProfBE = _ListProf;
                        _ListUoProf.Add(_UoProfBE);
                        _ListProf = new List<ProfBE>();
                    }

                    if (!pDtOrg.Rows[i]["UoId"].ToString().Equals(_UoId) && i != 0)
                    {
                        _UoProfBE = new UoProfBE();
                        _UoProfBE.UoId = _UoId;
                        _UoProfBE.UoDescription = _UoDescription;
                        _UoProfBE.ListProfBE = _ListProf;
                        _ListUoProf.Add(_UoProfBE);
                        _ListProf = new List<ProfBE>();
                    }

                    // Runs after the Uo checks, so the Uo just closed is already in the list
                    // handed to this organization.
                    if (!pDtOrg.Rows[i]["OrgId"].ToString().Equals(_OrgId) && i != 0)
                    {
                        _OrgUoProfBE = new OrgUoProfBE();
                        _OrgUoProfBE.OrgId = _OrgId;
                        _OrgUoProfBE.OrgDescription = _OrgDescription;
                        _OrgUoProfBE.ListUoProfBE = _ListUoProf;
                        _ListOrgUoProf.Add(_OrgUoProfBE);
                        _ListUoProf = new List<UoProfBE>();
                    }

                    _ProfBE = new ProfBE();
                    _ProfBE.ProfID = pDtOrg.Rows[i]["ProfId"].ToString();
                    _ProfBE.ProfDescription = pDtOrg.Rows[i]["ProfDescription"].ToString();
                    // Convert.ToBoolean accepts bool values and the strings true and false, and
                    // throws InvalidCastException on DBNull.
                    _ProfBE.Default = Convert.ToBoolean((pDtOrg.Rows[i]["OrgDefault"]));

                    _UoId = pDtOrg.Rows[i]["UoId"].ToString();
                    _UoDescription = pDtOrg.Rows[i]["UoDescription"].ToString();
                    _OrgId = pDtOrg.Rows[i]["OrgId"].ToString();
                    _OrgDescription = pDtOrg.Rows[i]["OrgDescription"].ToString();

                    _ListProf.Add(_ProfBE);

                    // No later row will trigger the closes above, so the last row closes both the
                    // open Uo and the open organization.
                    if ((pDtOrg.Rows.Count - i) == 1)
                    {
                        _UoProfBE = new UoProfBE();
                        _UoProfBE.UoId = _UoId;
                        _UoProfBE.UoDescription = _UoDescription;
                        _UoProfBE.ListProfBE = _ListProf;
                        _ListUoProf.Add(_UoProfBE);
                        _ListProf = new List<ProfBE>();

                        _OrgUoProfBE = new OrgUoProfBE();
                        _OrgUoProfBE.OrgId = _OrgId;
                        _OrgUoProfBE.OrgDescription = _OrgDescription;
                        _OrgUoProfBE.ListUoProfBE = _ListUoProf;
                        _ListOrgUoProf.Add(_OrgUoProfBE);
                        _ListUoProf = new List<UoProfBE>();
                    }
                }

                return _ListOrgUoProf;
            }
            catch
            {
                throw;
            }
            finally
            {
                _ListOrgUoProf = null;
            }
        }

        #endregion
  }
}
