/*
 * Maintains which users belong to a profile, for each organization and operational unit, and which
 * verticals each user holds under that profile. The write methods load the profile's current user
 * rows into DataTables in memory. They reactivate rows or add new ones for assigned org/unit pairs
 * and clear the Activo flag for unassigned users. They then rebuild the user-vertical rows, each
 * with an encrypted Validate string, and save only when something changed. The read methods fold
 * data-reader rows, which arrive grouped by user and org, into User, Organizations and
 * OperationalUnits trees, and the vertical variants attach Vertical objects from a second query.
 * The count methods and the Where methods wrap the list methods, and the Where methods build a
 * LIKE filter string first.
 */
namespace Jalrevik.ProfUsers
{
  using Jalrevik.ProfUo;
  using JALREVIK.BPMSuite.Common.Entities.LogEntity;
  using Exception = System.Exception;
  using JALREVIK.BPMSuite.Common.Entities.UserManagerOrganizationOperationalUnit;
  using JALREVIK.BPMSuite.Common.Entities.UserManagerProfile;
  using JALREVIK.BPMSuite.Common.Entities.UserManagerUser;
  using JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo;
  using JALREVIK.BPMSuite.Common.Entities.UserManagerUserVertical;
  using JALREVIK.BPMSuite.Utils.LogManager;
  using Jalrevik.ProfInterface;
  using JALREVIKDataEncode;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Data;
  using System.Linq;
  using System.Text;
  using System.Transactions;
  using Jalrevik.UsrInterface;
  using Jalrevik.UsrSettings;
  using LogManager = JALREVIK.BPMSuite.Utils.LogManager.Engine;
  using EntityConverter = JALREVIK.BPMSuite.Common.Entities.LogEntity.LogEntityHelper;
  using User = JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.User;
  using UserCollection = JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.UserCollection;
  using Organizations = JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Organizations;
  using OperationalUnits = JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.OperationalUnits;
  using Vertical = JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.Vertical;
  using VerticalCollection = JALREVIK.BPMSuite.Common.Entities.UserManagerUserOrgUo.VerticalCollection;
  using UserVerticalEntities = JALREVIK.BPMSuite.Common.Entities.UserManagerUserVertical;

  #region Engine Class

  /// <summary>
  /// Holds no fields. Every method creates its own DataService, encoder and helper engines, so an
  /// instance keeps no state between calls. Most methods send any exception to the log queue under
  /// the UserManager source and rethrow it. IsDataBaseModificated and GetUserIsInDefaultProfile
  /// instead wrap the exception in a new one.
  /// </summary>
  public class Engine
  {

    /// <summary>
    /// Add users to profile.
    /// </summary>
    public void UsersAddToProfile(string pProfId, string[] pUsersAssigned, string[] pUsersUnAssigned)
    {
      // In this overload the orgs and units of each assigned user are not passed in; they are
      // looked up through UoOrgGetAllByProfByUser. An unassigned user is cleared from every one of
      // the profile's rows at once. The blnAdded pair records, per table, whether any row changed.
      // The mblnAddRow pair records whether the current org/unit pair still needs a new row.
      ProfUo.Engine moUoUsr;
      OrganizationOperationalUnits moOrgs;
      Users moUsrs;
      Jalrevik.UsrInterface.Engine engine;
      DataService moDataSvr;
      DataTable moUsersProfDT;
      DataTable moUsersProfJalrevikAnalyzeDT;

      // Get start data.
      string strOrgId;
      string strUoId;
      bool blnAdded = false;
      bool blnAddedJalrevikAnalyze = false;
      bool mblnAddRow = true;
      bool mblnAddRowJalrevikAnalyze = true;

      try
      {

        moUoUsr = new ProfUo.Engine();
        Transactions _transaction = new Transactions();
        moDataSvr = new DataService();
        moUsersProfDT = new DataTable();
        // The first table is loaded with no transaction scope of its own. Only the load of the
        // second table below is wrapped in a scope.
        moUsersProfDT.Load(moDataSvr.USR_PF_UserGetAllByProf(pProfId)); // Get DataTable decrypted.


        // When DTCDisponible is true the scope is Required; otherwise it is Suppress, so the read
        // runs with no ambient transaction. Complete is called so that disposing the scope does
        // not roll it back.
        using (TransactionScope _scope = new TransactionScope(((_transaction.DTCDisponible) == true) ?
              TransactionScopeOption.Required : TransactionScopeOption.Suppress))
        {
          moUsersProfJalrevikAnalyzeDT = new DataTable();
          moUsersProfJalrevikAnalyzeDT.Load(moDataSvr.USR_PF_UserGetAllByProfFromJalrevikAnalyze(pProfId));

          _scope.Complete();
        }

        engine = new UsrInterface.Engine();
        var je = new ProfInterface.Engine();
        Profiles profile = new Profiles();

        // Only the first entry returned by GetOne is read. Its description is copied into every
        // new row added to the second table during this call.
        var _profDescription = je.GetOne(pProfId.Trim())[0].ProfDescription;

        // Assigning users.
        foreach (string strUsrItem in pUsersAssigned)
        {
          strOrgId = string.Empty;
          moOrgs = moUoUsr.UoOrgGetAllByProfByUser(pProfId.Trim(), strUsrItem.Trim());

          moUsrs = new Users();
          moUsrs = engine.UsrGetOneUser(strUsrItem);
          // The user description has the form "FirstName | LastName | EMail" and is built once per
          // assigned user. It is used only when a new row of the second table is created.
          var _usrDescription = new StringBuilder();
          _usrDescription.Append(moUsrs[0].UsrFirstName);
          _usrDescription.Append(" | ");
          _usrDescription.Append(moUsrs[0].UsrLastName);
          _usrDescription.Append(" | ");
          _usrDescription.Append(moUsrs[0].UsrEMail);

          // Each org returned for the user is visited once for each of its operational units. A
          // user whose lookup returns no orgs adds nothing and sets no change flag.
          for (int intOrg = 0; intOrg < moOrgs.OrganizationOperationalUnitCollection.Count; intOrg++)
          {
            strOrgId = moOrgs[intOrg].OrgId;
            var _orgDescription = moOrgs[intOrg].OrgDescription;
            strUoId = string.Empty;

            for (int intUo = 0; intUo < moOrgs[intOrg].OperationalUnitsCollection.Count; intUo++)
            {
              strUoId = moOrgs[intOrg].OperationalUnitsCollection[intUo].UoId;
              mblnAddRow = true;

              // Find row with new uo.
              foreach (DataRow row in moUsersProfDT.Rows)
              {
                // All four keys are compared as trimmed strings. A matching inactive row is
                // reactivated and counts as a change. A matching active row causes no change. In
                // both cases the search stops and no new row is added for this pair.
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["ProfId"].ToString().Trim() == pProfId.Trim() && row["UsrId"].ToString().Trim() == strUsrItem.Trim())
                {
                  if (!((bool)row["Activo"]))
                  {
                    row["Activo"] = true;
                    blnAdded = true;
                  }

                  mblnAddRow = false;
                  break;
                }
              }

              mblnAddRowJalrevikAnalyze = true;

              // Find row with new uo.
              foreach (DataRow row in moUsersProfJalrevikAnalyzeDT.Rows)
              {
                // This is the same search on the second table, whose profile column is named PrfId
                // instead of ProfId. The two tables are matched independently, so a pair can be
                // reactivated in one table and newly added in the other.
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["PrfId"].ToString().Trim() == pProfId.Trim() && row["UsrId"].ToString().Trim() == strUsrItem.Trim())
                {
                  if (!((bool)row["Activo"]))
                  {
                    row["Activo"] = true;
                    blnAddedJalrevikAnalyze = true;
                  }

                  mblnAddRowJalrevikAnalyze = false;
                  break;
                }
              }

              // If new uo does not exist then create row.
              if (mblnAddRow)
              {
                // OrgDefault for a new row depends on UsrGetLoginDefault. If the reader returns a
                // row, the value is 0; if it returns none, the value is 1. Each new row asks
                // again, once per org/unit pair.
                DataRow rowNew = moUsersProfDT.NewRow();
                rowNew["OrgId"] = strOrgId;
                rowNew["UoId"] = strUoId;
                rowNew["ProfId"] = pProfId.Trim();
                rowNew["UsrId"] = strUsrItem.Trim();

                using (IDataReader idr = engine.UsrGetLoginDefault(strUsrItem.Trim()))
                {
                  if (idr.Read())
                  {
                    rowNew["OrgDefault"] = 0; //False.
                  }
                  else
                  {
                    rowNew["OrgDefault"] = 1; //True.
                  }
                  idr.Close();
                }
                rowNew["Activo"] = true;
                moUsersProfDT.Rows.Add(rowNew);
                blnAdded = true;
                rowNew = null;
              }

              // If new uo does not exist then create row.
              if (mblnAddRowJalrevikAnalyze)
              {
                // The new row of the second table also stores the user, profile and org
                // descriptions gathered earlier, which the first table does not hold.
                DataRow rowNew = moUsersProfJalrevikAnalyzeDT.NewRow();
                rowNew["UsrId"] = strUsrItem.Trim();
                rowNew["PrfId"] = pProfId.Trim();
                rowNew["UoId"] = strUoId;
                rowNew["OrgId"] = strOrgId;
                rowNew["UsrDescription"] = _usrDescription.ToString();
                rowNew["PrfDescription"] = _profDescription;
                rowNew["OrgDescription"] = _orgDescription;
                rowNew["Activo"] = true;
                moUsersProfJalrevikAnalyzeDT.Rows.Add(rowNew);
                blnAddedJalrevikAnalyze = true;
                rowNew = null;
              }

            } // End Uo.
          } // Ens Org.

          moOrgs = null;
          _usrDescription = null;
          moUsrs = null;
        }

        // UnAssigning users.
        foreach (string strUsrItem in pUsersUnAssigned)
        {
          // Unassignment ignores org and unit. Every active row of this profile for the user is
          // set inactive in both tables. Rows are never deleted, so a later assignment of the same
          // pair finds the row and reactivates it.
          foreach (DataRow row in moUsersProfDT.Rows)
          {
            if (row["ProfId"].ToString().Trim() == pProfId.Trim() && row["UsrId"].ToString().Trim() == strUsrItem.Trim())
            {
              if ((bool)row["Activo"])
              {
                row["Activo"] = false;
                blnAdded = true;
              }
            }
          }

          foreach (DataRow row in moUsersProfJalrevikAnalyzeDT.Rows)
          {
            if (row["PrfId"].ToString().Trim() == pProfId.Trim() && row["UsrId"].ToString().Trim() == strUsrItem.Trim())
            {
              if ((bool)row["Activo"])
              {
                row["Activo"] = false;
                blnAddedJalrevikAnalyze = true;
              }
            }
          }
        }

        // Save new Profile Operational Units.
        if (blnAdded || blnAddedJalrevikAnalyze)
        {
          // The save runs only when at least one row changed in either table, and both tables are
          // then written even if only one changed. The first table is written inside a
          // ReadCommitted Required scope.
          TransactionOptions options;
          options = new TransactionOptions();
          options.IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted;
          using (TransactionScope _scope = new TransactionScope(TransactionScopeOption.Required, options))
          {
            moDataSvr.USR_PF_UserUpdateByProf(moUsersProfDT); // Update with DataTable encrypted.

            // The second table is saved in a nested scope. When DTCDisponible is false this scope
            // is Suppress, so the write is not enlisted in the outer transaction, and a rollback
            // of the outer scope does not undo it.
            using (TransactionScope _scopeNoDBT = new TransactionScope(((_transaction.DTCDisponible) == true)
            ? TransactionScopeOption.Required : TransactionScopeOption.Suppress))
            {
              moDataSvr.USR_PF_UserUpdateByProfFromJalrevikAnalyze(moUsersProfJalrevikAnalyzeDT);
              _scopeNoDBT.Complete();
            }

            _scope.Complete();
          }
        }
      }
      catch (System.Exception e)
      {
        // EntityConverter.Fill turns the exception into a log entity tagged UserManager. The bare
        // throw keeps the original exception and stack trace for the caller.
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moUsersProfDT = null;
        moUoUsr = null;
        engine = null;
      }
    }

    public void UsersAddToProfile(string pProfId, UserVerticalCollection pUnAssignedUserVerticalCollection
        , UserVerticalCollection pAssignedUserVerticalCollection)
    {
      // This overload does the same org/unit reconciliation as the array overload and also
      // rewrites the profile's user-vertical rows. A user in the unassigned list is skipped when
      // the same id, trimmed and compared case-insensitively, is also in the assigned list. A user
      // moved between lists in one request therefore keeps its rows.
      ProfUo.Engine moUoUsr;
      OrganizationOperationalUnits moOrgs;
      Users moUsrs;
      Jalrevik.UsrInterface.Engine engine;
      TransactionOptions options;
      UserVerticalCollection moVerticalsUsers;
      DataService moDataSvr;
      DataTable moUsersProfDT;
      DataTable moUsersProfJalrevikAnalyzeDT;
      DataTable moVerticalsUsersDT;

      // Get start data.
      string strOrgId;
      string strUoId;
      string strUsrId;
      StringBuilder _usrDescription;
      string _orgDescription;
      string _profDescription;
      bool blnAdded = false;
      bool blnAddedJalrevikAnalyze = false;
      bool mblnAddRow = true;
      bool mblnAddRowJalrevikAnalyze = true;

      try
      {

        moUoUsr = new ProfUo.Engine();
        moDataSvr = new DataService();
        moUsersProfDT = new DataTable();
        moUsersProfJalrevikAnalyzeDT = new DataTable();
        moVerticalsUsersDT = new DataTable();
        // All three tables are loaded before any change and with no transaction scope. The
        // vertical table is keyed by VerticalId, ProfId and UsrId.
        moUsersProfDT.Load(moDataSvr.USR_PF_UserGetAllByProf(pProfId)); // Get DataTable decrypted.
        moUsersProfJalrevikAnalyzeDT.Load(moDataSvr.USR_PF_UserGetAllByProfFromJalrevikAnalyze(pProfId));
        moVerticalsUsersDT.Load(moDataSvr.VTL_PF_UserVerticalGetAllByProf(pProfId.Trim())); // Get DataTable decrypted.
        engine = new UsrInterface.Engine();
        var je = new ProfInterface.Engine();
        Profiles profile = new Profiles();

        _profDescription = je.GetOne(pProfId.Trim())[0].ProfDescription;

        // Assigning users.
        foreach (UserVertical itemAssigned in (ArrayList)pAssignedUserVerticalCollection)
        {
          // Each collection is enumerated through an ArrayList cast, so every element must be a
          // UserVertical or the cast in the foreach throws.
          strUsrId = itemAssigned.UsrId;
          mblnAddRow = true;
          mblnAddRowJalrevikAnalyze = true;
          strOrgId = string.Empty;

          moOrgs = moUoUsr.UoOrgGetAllByProfByUser(pProfId.Trim(), strUsrId.Trim());

          moUsrs = new Users();
          moUsrs = engine.UsrGetOneUser(strUsrId);

          _usrDescription = new StringBuilder();
          _usrDescription.Append(moUsrs[0].UsrFirstName);
          _usrDescription.Append(" | ");
          _usrDescription.Append(moUsrs[0].UsrLastName);
          _usrDescription.Append(" | ");
          _usrDescription.Append(moUsrs[0].UsrEMail);

          for (int intOrg = 0; intOrg < moOrgs.OrganizationOperationalUnitCollection.Count; intOrg++)
          {
            strOrgId = moOrgs[intOrg].OrgId;
            _orgDescription = moOrgs[intOrg].OrgDescription;
            strUoId = string.Empty;

            for (int intUo = 0; intUo < moOrgs[intOrg].OperationalUnitsCollection.Count; intUo++)
            {
              mblnAddRow = true;
              mblnAddRowJalrevikAnalyze = true;
              strUoId = moOrgs[intOrg].OperationalUnitsCollection[intUo].UoId;

              // Find row with new uo.
              foreach (DataRow row in moUsersProfDT.Rows)
              {
                // The active and inactive cases are tested separately here, with the same result
                // as the array overload: the search stops at the first row whose four keys match,
                // and that row is reactivated if it was inactive.
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["ProfId"].ToString().Trim() == pProfId.Trim() && row["UsrId"].ToString().Trim() == strUsrId.Trim() &&
                    ((bool)row["Activo"]))
                {
                  mblnAddRow = false;
                  break;
                }

                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["ProfId"].ToString().Trim() == pProfId.Trim() && row["UsrId"].ToString().Trim() == strUsrId.Trim() &&
                    (!(bool)row["Activo"]))
                {
                  row["Activo"] = true;
                  mblnAddRow = false;
                  blnAdded = true;
                  break;
                }
              }

              // Find row with new uo.
              foreach (DataRow row in moUsersProfJalrevikAnalyzeDT.Rows)
              {
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["PrfId"].ToString().Trim() == pProfId.Trim() && row["UsrId"].ToString().Trim() == strUsrId.Trim() &&
                    ((bool)row["Activo"]))
                {
                  mblnAddRowJalrevikAnalyze = false;
                  break;
                }

                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["PrfId"].ToString().Trim() == pProfId.Trim() && row["UsrId"].ToString().Trim() == strUsrId.Trim() &&
                    (!(bool)row["Activo"]))
                {
                  row["Activo"] = true;
                  mblnAddRowJalrevikAnalyze = false;
                  blnAddedJalrevikAnalyze = true;
                  break;
                }
              }

              // If new uo does not exist then create row.
              if (mblnAddRow)
              {
                DataRow rowNew = moUsersProfDT.NewRow();
                rowNew["OrgId"] = strOrgId;
                rowNew["UoId"] = strUoId;
                rowNew["ProfId"] = pProfId.Trim();
                rowNew["UsrId"] = strUsrId.Trim();

                using (IDataReader idr = engine.UsrGetLoginDefault(strUsrId.Trim()))
                {
                  if (idr.Read())
                  {
                    rowNew["OrgDefault"] = 0; //False.
                  }
                  else
                  {
                    rowNew["OrgDefault"] = 1; //True.
                  }
                  idr.Close();
                }
                rowNew["Activo"] = true;
                moUsersProfDT.Rows.Add(rowNew);
                blnAdded = true;
                rowNew = null;
              }

              // If new uo does not exist then create row.
              if (mblnAddRowJalrevikAnalyze)
              {
                DataRow rowNew = moUsersProfJalrevikAnalyzeDT.NewRow();
                rowNew["UsrId"] = strUsrId.Trim();
                rowNew["PrfId"] = pProfId.Trim();
                rowNew["UoId"] = strUoId;
                rowNew["OrgId"] = strOrgId;
                rowNew["UsrDescription"] = _usrDescription.ToString();
                rowNew["PrfDescription"] = _profDescription;
                rowNew["OrgDescription"] = _orgDescription;
                rowNew["Activo"] = true;
                moUsersProfJalrevikAnalyzeDT.Rows.Add(rowNew);
                blnAddedJalrevikAnalyze = true;
                rowNew = null;
              }
            }
          }
          moOrgs = null;
          _usrDescription = null;
          moUsrs = null;
        }

        // UnAssigning users.
        foreach (UserVertical itemUnAssigned in (ArrayList)pUnAssignedUserVerticalCollection)
        {
          // The assigned list is scanned once for each unassigned user, so the cost grows with the
          // product of the two list sizes.
          strUsrId = itemUnAssigned.UsrId;

          var _found = false;
          foreach (UserVertical itemAssigned in (ArrayList)pAssignedUserVerticalCollection)
          {
            if ((itemAssigned).UsrId.Trim().ToUpper() == (strUsrId).Trim().ToUpper())
            {
              _found = true;
              break;
            }
          }

          // Only users absent from the assigned list lose their rows, and only rows that are still
          // active are flipped. The change flags are therefore set only when a value really
          // changes.
          if (!_found)
          {
            foreach (DataRow row in moUsersProfDT.Rows)
            {
              if (row["ProfId"].ToString().Trim() == pProfId.Trim() && row["UsrId"].ToString().Trim() == strUsrId.Trim()
                            && ((bool)row["Activo"]))
              {
                row["Activo"] = false;
                blnAdded = true;
              }
            }

            foreach (DataRow row in moUsersProfJalrevikAnalyzeDT.Rows)
            {
              if (row["PrfId"].ToString().Trim() == pProfId.Trim() && row["UsrId"].ToString().Trim() == strUsrId.Trim()
                            && ((bool)row["Activo"]))
              {
                row["Activo"] = false;
                blnAddedJalrevikAnalyze = true;
              }
            }
          }
        }

        // Encrypt row to update.
        EncodeClass objEncode;
        // The locals below are used to rebuild the vertical rows. strToEncrypt holds first the
        // plain key and then its encrypted form.
        DataRow rowUpdate;
        string strVerticalId;
        string strProfId;
        string strUsrIdUpdate;
        string strToEncrypt;

        objEncode = new EncodeClass();
        strVerticalId = string.Empty;
        strUsrIdUpdate = string.Empty;
        strToEncrypt = string.Empty;
        strProfId = pProfId.Trim();
        // Both lists are merged so that the listed verticals of every user are removed first, and
        // then only the assigned users' verticals are added back. Example: an assigned entry lists
        // verticals 3 and 5, an unassigned entry for the same user lists 7, and rows exist for 3
        // and 7. Rows 3 and 7 are deleted, and rows 3 and 5 are added.
        moVerticalsUsers = new UserVerticalCollection();

        // Add all new Vertical to encript.
        foreach (UserVertical userVertical in (ArrayList)pUnAssignedUserVerticalCollection)
        {
          moVerticalsUsers.Add(userVertical);
        }
        foreach (UserVertical userVertical in (ArrayList)pAssignedUserVerticalCollection)
        {
          moVerticalsUsers.Add(userVertical);
        }

        // Delete rows in DataTable.
        foreach (UserVertical userVertical in (ArrayList)moVerticalsUsers)
        {
          // Deletion is limited to the verticals named in each entry. A stored vertical that
          // appears in neither list is left unchanged.
          strUsrId = userVertical.UsrId.Trim();
          foreach (UserVerticalEntities.Vertical vertical in (ArrayList)userVertical.VerticalCollection)
          {
            strVerticalId = vertical.Id.ToString();
            foreach (DataRow row in moVerticalsUsersDT.Rows)
            {
              // Rows already marked Deleted are skipped first, because reading a field of a
              // deleted row throws. This also stops one row from being deleted twice when a user
              // appears in both lists. Delete only marks a loaded row, so the removal reaches the
              // data service as a pending change.
              if (row.RowState != DataRowState.Deleted &&
                  row["VerticalId"].ToString() == strVerticalId &&
                  row["ProfId"].ToString() == strProfId &&
                  row["UsrId"].ToString() == strUsrId)
              {
                row.Delete();
                break;
              }
            }
          }
        }
        // Add rows to DataTable.
        foreach (UserVertical userVertical in (ArrayList)pAssignedUserVerticalCollection)
        {
          strUsrIdUpdate = userVertical.UsrId.Trim();
          //Encript data.

          foreach (UserVerticalEntities.Vertical vertical in (ArrayList)userVertical.VerticalCollection)
          {
            strVerticalId = vertical.Id.ToString();
            // Validate stores the encryption of "VerticalId|ProfId|UsrId", for example "3|P01|U17"
            // for vertical 3. IsDataBaseModificated later decrypts this value and compares it with
            // the row's own three columns.
            strToEncrypt = strVerticalId + "|" + strProfId + "|" + strUsrIdUpdate;
            strToEncrypt = objEncode.Encrypt(ref strToEncrypt).Trim();

            rowUpdate = moVerticalsUsersDT.NewRow();
            rowUpdate["VerticalId"] = strVerticalId;
            rowUpdate["ProfId"] = strProfId;
            rowUpdate["UsrId"] = strUsrIdUpdate;
            rowUpdate["Validate"] = strToEncrypt;

            moVerticalsUsersDT.Rows.Add(rowUpdate);
            rowUpdate = null;
          }
        }

        objEncode = null;
        rowUpdate = null;

        // The outer ReadCommitted scope is always opened and completed. The writes inside run when
        // either user table changed or the vertical table has pending changes; GetChanges returns
        // null when there are none. When any one of these holds, all three tables are written.
        options = new TransactionOptions();
        options.IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted;
        using (TransactionScope _scope = new TransactionScope(
             TransactionScopeOption.Required, options))
        {
          if (blnAdded || blnAddedJalrevikAnalyze || moVerticalsUsersDT.GetChanges() != null)
          {
            moDataSvr.USR_PF_UserUpdateByProf(moUsersProfDT); // Update with DataTable encrypted.
            Transactions _transaction = new Transactions();
            // The vertical rows are saved in the same nested scope as the second table. When
            // DTCDisponible is false, both writes fall outside the outer transaction.
            using (TransactionScope _scopeNoDBT = new TransactionScope(((_transaction.DTCDisponible) == true)
            ? TransactionScopeOption.Required : TransactionScopeOption.Suppress))
            {
              moDataSvr.USR_PF_UserUpdateByProfFromJalrevikAnalyze(moUsersProfJalrevikAnalyzeDT);
              moDataSvr.VTL_PF_UserVerticalUpdateByProf(moVerticalsUsersDT, pProfId.Trim());
              _scopeNoDBT.Complete();
            }
          }

          _scope.Complete();
        }
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moUsersProfDT = null;
        moUoUsr = null;
        engine = null;
      }
    }

    public void UsersAddToProfile(string pProfId, UserCollection pUnAssignedUsers, UserCollection pAssignedUsers)
    {
      // The added/deleted summaries are collected into these locals and then discarded. They start
      // as null so the detailed overload can tell that nothing was recorded.
      string _addedInProf = null;
      string _deletedInProf = null;

      UsersAddToProfile(pProfId, pUnAssignedUsers, pAssignedUsers, ref _addedInProf, ref _deletedInProf);
    }

    public void UsersAddToProfile(string pProfId, UserCollection pUnAssignedUsers, UserCollection pAssignedUsers
        , ref string pszAdded, ref string pszDeleted)
    {
      // Each User here carries its own organizations and operational units, so only its
      // description is looked up. pszAdded and pszDeleted receive entries of the form
      // "OrgId-UoId-ProfId-UsrId", joined by ", " and appended to any text the caller passed in.
      // Only changes to the first table are recorded there.
      Jalrevik.UsrInterface.Engine engine;
      TransactionOptions options;
      ProfUo.Engine moUoUsr;
      DataService moDataSvr;
      DataTable moUsersProfDT;
      DataTable moUsersProfJalrevikAnalyzeDT;
      DataTable moVerticalsUsersDT;
      List<string> _userList;
      Dictionary<string, StringBuilder> _usersDescriptions;
      Dictionary<string, string> _orgsDescriptions;
      string strOrgId;
      string strUoId;
      string strUsrId;
      StringBuilder moUsrDescription;
      string _OrgDescription;
      string _ProfDescription;
      bool blnAdded = false;
      bool blnAddedJalrevikAnalyze = false;
      bool mblnAddRow = true;
      bool mblnAddRowJalrevikAnalyze = true;

      try
      {
        moUoUsr = new ProfUo.Engine();
        moDataSvr = new DataService();
        moUsersProfDT = new DataTable();
        moUsersProfJalrevikAnalyzeDT = new DataTable();
        moVerticalsUsersDT = new DataTable();
        moUsersProfDT.Load(moDataSvr.USR_PF_UserGetAllByProf(pProfId)); // Get DataTable decrypted.
        moUsersProfJalrevikAnalyzeDT.Load(moDataSvr.USR_PF_UserGetAllByProfFromJalrevikAnalyze(pProfId));
        moVerticalsUsersDT.Load(moDataSvr.VTL_PF_UserVerticalGetAllByProf(pProfId.Trim())); // Get DataTable decrypted.

        engine = new Jalrevik.UsrInterface.Engine();
        var je = new ProfInterface.Engine();
        // These two dictionaries cache descriptions by user id and by org id for this call. A user
        // or org listed several times is therefore queried only once. The keys are the ids exactly
        // as received, without trimming.
        _usersDescriptions = new Dictionary<string, StringBuilder>();
        _orgsDescriptions = new Dictionary<string, string>();

        Profiles _profile = new Profiles();
        _ProfDescription = je.GetOne(pProfId.Trim())[0].ProfDescription;

        // Assigning users.
        foreach (User itemAssigned in (ArrayList)pAssignedUsers)
        {
          strUsrId = itemAssigned.UsrId;

          mblnAddRow = true;
          mblnAddRowJalrevikAnalyze = true;
          strOrgId = string.Empty;

          // When the user id is already cached, the cached StringBuilder is reused. Its text does
          // not change after it is built, so sharing it between iterations is harmless.
          if (_usersDescriptions.ContainsKey(strUsrId))
          {
            moUsrDescription = _usersDescriptions[strUsrId];
          }
          else
          {
            Users moUsrs = new Users();
            moUsrs = engine.UsrGetOneUser(strUsrId);

            moUsrDescription = new StringBuilder();
            moUsrDescription.Append(moUsrs[0].UsrFirstName);
            moUsrDescription.Append(" | ");
            moUsrDescription.Append(moUsrs[0].UsrLastName);
            moUsrDescription.Append(" | ");
            moUsrDescription.Append(moUsrs[0].UsrEMail);
            _usersDescriptions.Add(strUsrId, moUsrDescription);
          }


          foreach (Organizations _organizations in (ArrayList)itemAssigned.OrganizationsCollection)
          {
            strOrgId = _organizations.OrgId;

            if (_orgsDescriptions.ContainsKey(strOrgId))
            {
              _OrgDescription = _orgsDescriptions[strOrgId];
            }
            else
            {
              // When USR_OR_GetDescription returns no row, the description is empty. That empty
              // value is cached as well, so the org is not queried again.
              using (IDataReader idr = moDataSvr.USR_OR_GetDescription(strOrgId))
              {
                if (idr.Read())
                  _OrgDescription = idr["OrgDescription"].ToString();
                else
                  _OrgDescription = string.Empty;
                idr.Close();
              }
              _orgsDescriptions.Add(strOrgId, _OrgDescription);
            }

            strUoId = string.Empty;
            foreach (OperationalUnits uo in (ArrayList)_organizations.OperationalUnitsCollection)
            {
              mblnAddRow = true;
              mblnAddRowJalrevikAnalyze = true;
              strUoId = uo.UoId;

              // Find row with new uo.
              foreach (DataRow row in moUsersProfDT.Rows)
              {
                // Unlike the earlier overloads, the profile column is not compared: only org, unit
                // and user must match. The loaded table was requested by pProfId.
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && ((bool)row["Activo"]))
                {
                  mblnAddRow = false;
                  break;
                }

                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && (!((bool)row["Activo"])))
                {
                  row["Activo"] = true;
                  mblnAddRow = false;
                  blnAdded = true;
                  // The entry is built from the row's own values. Example: reactivating unit U2 of
                  // org O1 for user A in profile P1 appends "O1-U2-P1-A, ".
                  pszAdded += string.Format("{0}-{1}-{2}-{3}, "
                    , new object[] { row["OrgId"], row["UoId"], row["ProfId"], row["UsrId"] });
                  break;
                }
              }

              // Find row with new uo.
              foreach (DataRow row in moUsersProfJalrevikAnalyzeDT.Rows)
              {
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && ((bool)row["Activo"]))
                {
                  mblnAddRowJalrevikAnalyze = false;
                  break;
                }

                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && (!((bool)row["Activo"])))
                {
                  row["Activo"] = true;
                  mblnAddRowJalrevikAnalyze = false;
                  blnAddedJalrevikAnalyze = true;
                  break;
                }
              }

              // If new uo does not exist then create row.
              if (mblnAddRow)
              {
                DataRow rowNew = moUsersProfDT.NewRow();
                rowNew["OrgId"] = strOrgId;
                rowNew["UoId"] = strUoId;
                rowNew["ProfId"] = pProfId.Trim();
                rowNew["UsrId"] = strUsrId.Trim();

                // OrgDefault is decided as in the other overloads: 0 when UsrGetLoginDefault
                // returns a row, and 1 when it returns none.
                using (IDataReader idr = engine.UsrGetLoginDefault(strUsrId.Trim()))
                {
                  if (idr.Read())
                  {
                    rowNew["OrgDefault"] = 0; //False.
                  }
                  else
                  {
                    rowNew["OrgDefault"] = 1; //True.
                  }
                  idr.Close();
                }

                rowNew["Activo"] = true;
                moUsersProfDT.Rows.Add(rowNew);
                // A newly added row of the first table is recorded in pszAdded in the same way as
                // a reactivation. New rows of the second table are not recorded.
                pszAdded += string.Format("{0}-{1}-{2}-{3}, "
                  , new object[] { rowNew["OrgId"], rowNew["UoId"], rowNew["ProfId"], rowNew["UsrId"] });
                blnAdded = true;
                rowNew = null;
              }

              // If new uo does not exist then create row.
              if (mblnAddRowJalrevikAnalyze)
              {
                DataRow rowNew = moUsersProfJalrevikAnalyzeDT.NewRow();
                rowNew["UsrId"] = strUsrId.Trim();
                rowNew["PrfId"] = pProfId.Trim();
                rowNew["UoId"] = strUoId;
                rowNew["OrgId"] = strOrgId;
                rowNew["UsrDescription"] = moUsrDescription.ToString();
                rowNew["PrfDescription"] = _ProfDescription;
                rowNew["OrgDescription"] = _OrgDescription;
                rowNew["Activo"] = true;
                moUsersProfJalrevikAnalyzeDT.Rows.Add(rowNew);
                blnAddedJalrevikAnalyze = true;
                rowNew = null;
              }
            }
          }
          moUsrDescription = null;
        }

        // UnAssigning users.
        foreach (User usrItemUnAssigned in (ArrayList)pUnAssignedUsers)
        {
          // Unassignment here is done per org and unit. Only the listed pairs are deactivated, and
          // only the first active match in each table. The earlier overloads deactivate every row
          // of the user.
          strUsrId = usrItemUnAssigned.UsrId;
          foreach (Organizations _organizations in (ArrayList)usrItemUnAssigned.OrganizationsCollection)
          {
            strOrgId = _organizations.OrgId.Trim();
            foreach (OperationalUnits _uo in (ArrayList)_organizations.OperationalUnitsCollection)
            {
              strUoId = _uo.UoId.Trim();
              foreach (DataRow row in moUsersProfDT.Rows)
              {
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && ((bool)row["Activo"]))
                {
                  row["Activo"] = false;
                  blnAdded = true;
                  pszDeleted += string.Format("{0}-{1}-{2}-{3}, "
                    , new object[] { row["OrgId"], row["UoId"], row["ProfId"], row["UsrId"] });
                  break;
                }
              }

              foreach (DataRow row in moUsersProfJalrevikAnalyzeDT.Rows)
              {
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && ((bool)row["Activo"]))
                {
                  row["Activo"] = false;
                  blnAddedJalrevikAnalyze = true;
                  break;
                }
              }
            }
          }
        }

        // Encrypt row to update.
        var _encoder = new EncodeClass();

        // _orgId is assigned the vertical id further down, and that value goes into the VerticalId
        // column and into the encrypted key.
        string _orgId;
        string _profId;
        string _strUsrId;
        string _toEncrypt;

        _orgId = string.Empty;
        _profId = pProfId.Trim();
        _toEncrypt = string.Empty;

        // Add all new organizations to encrypt.
        var _All = new UserCollection();
        // Unassigned users are added to the merged list before assigned ones, but the deletion
        // pass below treats both lists the same way.
        _All.AddRange((ArrayList)pUnAssignedUsers);
        _All.AddRange((ArrayList)pAssignedUsers);

        // Delete rows in DataTable.
        foreach (User usrItem in (ArrayList)_All)
        {
          _strUsrId = usrItem.UsrId.Trim();
          foreach (DataRow row in moVerticalsUsersDT.Rows)
          {
            // This pass has no break and no vertical filter. Every live vertical row of a listed
            // user is deleted, so an unassigned user loses all vertical rows, and an assigned user
            // keeps only the verticals added back below.
            if (row.RowState != DataRowState.Deleted && row["UsrId"].ToString() == _strUsrId)
            {
              row.Delete();
            }
          }
        }

        // Add rows to DataTable.
        _userList = new List<string>();
        // _userList stops a user who appears twice in the assigned list from adding duplicate
        // vertical rows. Only the first occurrence's VerticalCollection is used.
        foreach (User usrItemAssigned in (ArrayList)pAssignedUsers)
        {
          _strUsrId = usrItemAssigned.UsrId.Trim();
          if (!_userList.Contains(_strUsrId))
          {
            _userList.Add(_strUsrId);
            //Encript data.
            foreach (Vertical vertical in (ArrayList)usrItemAssigned.VerticalCollection)
            {
              _orgId = vertical.Id.ToString();
              // The plain key "VerticalId|ProfId|UsrId" is built from trimmed ids, so it matches
              // the trimmed columns that IsDataBaseModificated rebuilds later.
              _toEncrypt = _orgId + "|" + _profId + "|" + _strUsrId;
              _toEncrypt = _encoder.Encrypt(ref _toEncrypt).Trim();

              var _rowNew = moVerticalsUsersDT.NewRow();
              _rowNew["VerticalId"] = _orgId;
              _rowNew["ProfId"] = _profId;
              _rowNew["UsrId"] = _strUsrId;
              _rowNew["Validate"] = _toEncrypt;

              moVerticalsUsersDT.Rows.Add(_rowNew);
              _rowNew = null;
            }
          }
        }

        _encoder = null;

        options = new TransactionOptions();
        options.IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted;
        using (TransactionScope _scope = new TransactionScope(TransactionScopeOption.Required, options))
        {
          // The save condition is the same as in the UserVerticalCollection overload. A change to
          // any one of the three tables causes all three to be written.
          if (blnAdded || blnAddedJalrevikAnalyze || moVerticalsUsersDT.GetChanges() != null)
          {
            moDataSvr.USR_PF_UserUpdateByProf(moUsersProfDT);

            Transactions _transaction = new Transactions();
            using (TransactionScope _scopeNoDBT = new TransactionScope(((_transaction.DTCDisponible) == true)
            ? TransactionScopeOption.Required : TransactionScopeOption.Suppress))
            {
              moDataSvr.USR_PF_UserUpdateByProfFromJalrevikAnalyze(moUsersProfJalrevikAnalyzeDT);
              moDataSvr.VTL_PF_UserVerticalUpdateByProf(moVerticalsUsersDT, pProfId.Trim());
              _scopeNoDBT.Complete();
            }
          }
          _scope.Complete();
        }

        // The trailing ", " is stripped and a period is added. For example, "O1-U1-P1-A,
        // O1-U2-P1-A, " becomes "O1-U1-P1-A, O1-U2-P1-A.". A value that is still null is left as
        // null.
        if (pszAdded != null)
          pszAdded = pszAdded.TrimEnd(new char[] { ',', ' ' }) + ".";
        if (pszDeleted != null)
          pszDeleted = pszDeleted.TrimEnd(new char[] { ',', ' ' }) + ".";
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moUsersProfDT = null;
        moUoUsr = null;
        engine = null;
      }
    }

    public void UsersAddToProfileVertical(string pProfId, UserCollection pUnAssignedUsers
        , UserCollection pAssignedUsers, UserCollection pAssignedVerticals, UserCollection pUnAssignedVerticals, string pszLanguage)
    {
      // The summaries are discarded as in the UsersAddToProfile wrapper, with both locals starting
      // as null.
      string _addedInProf = null;
      string _deletedInProf = null;
      UsersAddToProfileVertical(pProfId, pUnAssignedUsers, pAssignedUsers, pAssignedVerticals, pUnAssignedVerticals, pszLanguage, ref _addedInProf, ref _deletedInProf);
    }

    public void UsersAddToProfileVertical(string pProfId, UserCollection pUnAssignedUsers
        , UserCollection pAssignedUsers, UserCollection pAssignedVerticals, UserCollection pUnAssignedVerticals, string pszLanguage, ref string pszAdded, ref string pszDeleted)
    {
      // Users and their verticals arrive in separate lists. pAssignedUsers and pUnAssignedUsers
      // carry orgs and units; pAssignedVerticals and pUnAssignedVerticals carry verticals. Two
      // checks can throw before anything is saved. Every assigned user needs at least one vertical
      // in pAssignedVerticals. Every user who is given verticals needs orgs in pAssignedUsers or
      // an active row in the profile.
      Jalrevik.UsrInterface.Engine engine;
      TransactionOptions options;
      ProfUo.Engine moUoUsr;
      DataService moDataSvr;
      DataTable moUsersProfDT;
      DataTable moUsersProfJalrevikAnalyzeDT;
      DataTable moVerticalsUsersDT;
      Dictionary<string, StringBuilder> _usersDescriptions;
      Dictionary<string, string> _orgsDescriptions;
      string strOrgId;
      string strUoId;
      string strUsrId;
      StringBuilder moUsrDescription;
      string _OrgDescription;
      string _ProfDescription;
      bool blnAdded = false;
      bool blnAddedJalrevikAnalyze = false;
      bool mblnAddRow = true;
      bool mblnAddRowJalrevikAnalyze = true;

      try
      {
        moUoUsr = new ProfUo.Engine();
        moDataSvr = new DataService();
        moUsersProfDT = new DataTable();
        moUsersProfJalrevikAnalyzeDT = new DataTable();
        moVerticalsUsersDT = new DataTable();
        moUsersProfDT.Load(moDataSvr.USR_PF_UserGetAllByProf(pProfId)); // Get DataTable decrypted.
        moUsersProfJalrevikAnalyzeDT.Load(moDataSvr.USR_PF_UserGetAllByProfFromJalrevikAnalyze(pProfId));
        moVerticalsUsersDT.Load(moDataSvr.VTL_PF_UserVerticalGetAllByProf(pProfId.Trim())); // Get DataTable decrypted.

        engine = new Jalrevik.UsrInterface.Engine();
        var je = new ProfInterface.Engine();
        _usersDescriptions = new Dictionary<string, StringBuilder>();
        _orgsDescriptions = new Dictionary<string, string>();

        Profiles _profile = new Profiles();
        _ProfDescription = je.GetOne(pProfId.Trim())[0].ProfDescription;

        // Assigning users.
        foreach (User itemAssigned in (ArrayList)pAssignedUsers)
        {
          strUsrId = itemAssigned.UsrId;

          mblnAddRow = true;
          mblnAddRowJalrevikAnalyze = true;
          strOrgId = string.Empty;

          var _found = false;
          foreach (User user in (ArrayList)pAssignedVerticals)
          {
            // The ids are compared exactly, with no trimming or case folding, unlike the trimmed
            // comparisons against rows. An entry whose VerticalCollection is empty does not count
            // as a match.
            if ((user.UsrId == strUsrId) && ((ArrayList)user.VerticalCollection).Count > 0)
            {
              _found = true;
              break;
            }
          }

          if (!_found)
          {
            string _message;

            // pszLanguage only selects the message text: "SPANISH", in any case and with
            // surrounding spaces, selects Spanish, and anything else or null selects English.
            if (pszLanguage != null && pszLanguage.ToUpper().Trim() == "SPANISH")
              _message = "El usuario '" + strUsrId + "' no tiene verticales asignados.";
            else
              _message = "The user '" + strUsrId + "' does not have any vertical assigned.";

            // The throw is inside the try, so the exception is logged and rethrown like any other.
            // No data has been written at this point, because every save happens at the end.
            throw new System.Exception(_message);
          }

          if (_usersDescriptions.ContainsKey(strUsrId))
          {
            moUsrDescription = _usersDescriptions[strUsrId];
          }
          else
          {
            Users moUsrs = new Users();
            moUsrs = engine.UsrGetOneUser(strUsrId);

            moUsrDescription = new StringBuilder();
            moUsrDescription.Append(moUsrs[0].UsrFirstName);
            moUsrDescription.Append(" | ");
            moUsrDescription.Append(moUsrs[0].UsrLastName);
            moUsrDescription.Append(" | ");
            moUsrDescription.Append(moUsrs[0].UsrEMail);
            _usersDescriptions.Add(strUsrId, moUsrDescription);
          }


          foreach (Organizations _organizations in (ArrayList)itemAssigned.OrganizationsCollection)
          {
            strOrgId = _organizations.OrgId;

            if (_orgsDescriptions.ContainsKey(strOrgId))
            {
              _OrgDescription = _orgsDescriptions[strOrgId];
            }
            else
            {
              using (IDataReader idr = moDataSvr.USR_OR_GetDescription(strOrgId))
              {
                if (idr.Read())
                  _OrgDescription = idr["OrgDescription"].ToString();
                else
                  _OrgDescription = string.Empty;
                idr.Close();
              }
              _orgsDescriptions.Add(strOrgId, _OrgDescription);
            }


            strUoId = string.Empty;
            foreach (OperationalUnits uo in (ArrayList)_organizations.OperationalUnitsCollection)
            {
              mblnAddRow = true;
              mblnAddRowJalrevikAnalyze = true;
              strUoId = uo.UoId;

              // Find row with new uo.
              foreach (DataRow row in moUsersProfDT.Rows)
              {
                // The row matching here is identical to the UserCollection overload: the profile
                // column is not compared, and the first row matching org, unit and user decides
                // the outcome.
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && ((bool)row["Activo"]))
                {
                  mblnAddRow = false;
                  break;
                }

                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && (!((bool)row["Activo"])))
                {
                  row["Activo"] = true;
                  mblnAddRow = false;
                  blnAdded = true;
                  pszAdded += string.Format("{0}-{1}-{2}-{3}, ", new object[] {row["OrgId"], row["UoId"], row["ProfId"], row["UsrId"]});
                  break;
                }
              }

              // Find row with new uo.
              foreach (DataRow row in moUsersProfJalrevikAnalyzeDT.Rows)
              {
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && ((bool)row["Activo"]))
                {
                  mblnAddRowJalrevikAnalyze = false;
                  break;
                }

                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && (!((bool)row["Activo"])))
                {
                  row["Activo"] = true;
                  mblnAddRowJalrevikAnalyze = false;
                  blnAddedJalrevikAnalyze = true;
                  break;
                }
              }

              // If new uo does not exist then create row.
              if (mblnAddRow)
              {
                DataRow rowNew = moUsersProfDT.NewRow();
                rowNew["OrgId"] = strOrgId;
                rowNew["UoId"] = strUoId;
                rowNew["ProfId"] = pProfId.Trim();
                rowNew["UsrId"] = strUsrId.Trim();

                using (IDataReader idr = engine.UsrGetLoginDefault(strUsrId.Trim()))
                {
                  if (idr.Read())
                  {
                    rowNew["OrgDefault"] = 0; //False.
                  }
                  else
                  {
                    rowNew["OrgDefault"] = 1; //True.
                  }
                  idr.Close();
                }

                rowNew["Activo"] = true;
                moUsersProfDT.Rows.Add(rowNew);
                pszAdded += string.Format("{0}-{1}-{2}-{3}, ", new object[] {rowNew["OrgId"], rowNew["UoId"], rowNew["ProfId"], rowNew["UsrId"]});
                blnAdded = true;
                rowNew = null;
              }

              // If new uo does not exist then create row.
              if (mblnAddRowJalrevikAnalyze)
              {
                DataRow rowNew = moUsersProfJalrevikAnalyzeDT.NewRow();
                rowNew["UsrId"] = strUsrId.Trim();
                rowNew["PrfId"] = pProfId.Trim();
                rowNew["UoId"] = strUoId;
                rowNew["OrgId"] = strOrgId;
                rowNew["UsrDescription"] = moUsrDescription.ToString();
                rowNew["PrfDescription"] = _ProfDescription;
                rowNew["OrgDescription"] = _OrgDescription;
                rowNew["Activo"] = true;
                moUsersProfJalrevikAnalyzeDT.Rows.Add(rowNew);
                blnAddedJalrevikAnalyze = true;
                rowNew = null;
              }
            }
          }
          moUsrDescription = null;
        }

        // UnAssigning users.
        foreach (User usrItemUnAssigned in (ArrayList)pUnAssignedUsers)
        {
          // Unassignment works per listed org and unit, deactivating the first active match in
          // each table and recording it in pszDeleted.
          strUsrId = usrItemUnAssigned.UsrId;
          foreach (Organizations _organizations in (ArrayList)usrItemUnAssigned.OrganizationsCollection)
          {
            strOrgId = _organizations.OrgId.Trim();
            foreach (OperationalUnits _uo in (ArrayList)_organizations.OperationalUnitsCollection)
            {
              strUoId = _uo.UoId.Trim();
              foreach (DataRow row in moUsersProfDT.Rows)
              {
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && ((bool)row["Activo"]))
                {
                  row["Activo"] = false;
                  blnAdded = true;
                  pszDeleted += string.Format("{0}-{1}-{2}-{3}, ", new object[] {row["OrgId"], row["UoId"], row["ProfId"], row["UsrId"]});
                  break;
                }
              }

              foreach (DataRow row in moUsersProfJalrevikAnalyzeDT.Rows)
              {
                if (row["OrgId"].ToString().Trim() == strOrgId && row["UoId"].ToString().Trim() == strUoId &&
                    row["UsrId"].ToString().Trim() == strUsrId.Trim() && ((bool)row["Activo"]))
                {
                  row["Activo"] = false;
                  blnAddedJalrevikAnalyze = true;
                  break;
                }
              }
            }
          }
        }

        // Encrypt row to update.
        var _encoder = new EncodeClass();

        // As in the previous overload, _orgId is given the vertical id for each new row.
        string _orgId;
        string _profId;
        string _usrId;
        string _toEncrypt;

        _orgId = string.Empty;
        _profId = pProfId.Trim();
        _toEncrypt = string.Empty;

        // Add all new organizations to encrypt.
        var _All = new UserCollection();
        // Only the vertical lists are merged here. The user lists play no part in which vertical
        // rows are deleted or added.
        _All.AddRange((ArrayList)pUnAssignedVerticals);
        _All.AddRange((ArrayList)pAssignedVerticals);

        // Delete rows in DataTable.
        foreach (User usrItem in _All)
        {
          _usrId = usrItem.UsrId.Trim();
          // Deletion happens per listed vertical rather than per user. The first live row matching
          // both the vertical id and the user is removed. The profile column is not compared.
          foreach (Vertical vertical in (ArrayList)usrItem.VerticalCollection)
          {
            var _verticalId = vertical.Id.ToString();
            foreach (DataRow row in moVerticalsUsersDT.Rows)
            {
              if (row.RowState != DataRowState.Deleted && row["VerticalId"].ToString() == _verticalId && row["UsrId"].ToString() == _usrId)
              {
                row.Delete();
                break;
              }
            }
          }
        }

        // Add rows to DataTable.
        foreach (User usrItemAssigned in (ArrayList)pAssignedVerticals)
        {
          _usrId = usrItemAssigned.UsrId.Trim();
          var _found = false;
          foreach (User user in (ArrayList)pAssignedUsers)
          {
            // A user passes when some entry in pAssignedUsers has the exact same id and at least
            // one organization.
            if ((user.UsrId == _usrId) && ((ArrayList)user.OrganizationsCollection).Count > 0)
            {
              _found = true;
              break;
            }
          }

          if (!_found)
          {
            // The fallback checks moUsersProfDT after this call's own changes have been applied. A
            // user deactivated from every unit earlier in this call therefore fails, and a user
            // reactivated earlier passes. UsrId is compared here without trimming the row value.
            foreach (DataRow row in moUsersProfDT.Rows)
            {
              if (row["UsrId"].ToString() == _usrId && ((bool)row["Activo"]))
              {
                _found = true;
                break;
              }
            }
          }

          if (!_found)
          {
            string _message;

            if (pszLanguage != null && pszLanguage.ToUpper().Trim() == "SPANISH")
              _message = "El usuario '" + _usrId + "' no tiene perfiles asignados.";
            else
              _message = "The user '" + _usrId + "' does not have any profile assigned.";

            throw new System.Exception(_message);
          }

          // This overload has no guard against duplicates, so a user listed twice in
          // pAssignedVerticals adds each vertical twice.
          foreach (Vertical vertical in (ArrayList)usrItemAssigned.VerticalCollection)
          {
            _orgId = vertical.Id.ToString();
            _toEncrypt = _orgId + "|" + _profId + "|" + _usrId;
            _toEncrypt = _encoder.Encrypt(ref _toEncrypt).Trim();

            var _rowNew = moVerticalsUsersDT.NewRow();
            _rowNew["VerticalId"] = _orgId;
            _rowNew["ProfId"] = _profId;
            _rowNew["UsrId"] = _usrId;
            _rowNew["Validate"] = _toEncrypt;

            moVerticalsUsersDT.Rows.Add(_rowNew);
            _rowNew = null;
          }
        }

        _encoder = null;

        options = new TransactionOptions();
        options.IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted;
        using (TransactionScope _scope = new TransactionScope(TransactionScopeOption.Required, options))
        {
          // The save condition and the transaction layout match the UserCollection overload.
          if (blnAdded || blnAddedJalrevikAnalyze || moVerticalsUsersDT.GetChanges() != null)
          {
            moDataSvr.USR_PF_UserUpdateByProf(moUsersProfDT);
            Transactions _transaction = new Transactions();
            using (TransactionScope _scopeNoDBT = new TransactionScope(((_transaction.DTCDisponible) == true)
            ? TransactionScopeOption.Required : TransactionScopeOption.Suppress))
            {
              moDataSvr.USR_PF_UserUpdateByProfFromJalrevikAnalyze(moUsersProfJalrevikAnalyzeDT);
              moDataSvr.VTL_PF_UserVerticalUpdateByProf(moVerticalsUsersDT, pProfId.Trim());
              _scopeNoDBT.Complete();
            }
          }
          _scope.Complete();
        }

        if (pszAdded != null)
          pszAdded = pszAdded.TrimEnd(new char[] { ',', ' ' }) + ".";
        if (pszDeleted != null)
          pszDeleted = pszDeleted.TrimEnd(new char[] { ',', ' ' }) + ".";
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moUsersProfDT = null;
        moUoUsr = null;
        engine = null;
      }
    }

    /// <summary>
    /// Get Users that not assigned to Profile.
    /// </summary>
    /// <return>UserCollection</return>
    public UserCollection UserUnAssignedGetAllByProf(string pProfId)
    {
      // Empty strings for the user and the filter select the unscoped, unfiltered query.
      return UserUnAssignedGetAllByProfByUser(pProfId, string.Empty, string.Empty);
    }

    public UserCollection UserUnAssignedGetAllByProfByUser(string pProfId, string pUsrId, string pFilter)
    {
      // Picks one of four queries according to whether pUsrId and pFilter are blank, then folds
      // the reader rows into users, orgs and units. Both arguments are trimmed, so neither may be
      // null. The fold expects rows ordered so that all rows of one user, and within them of one
      // org, are adjacent.
      DataService moDataSvr;
      UserCollection moUsers;
      bool blnNewUsr;
      bool blnNewOrg;
      string strUserId = string.Empty;
      string strOrgId = string.Empty;

      moDataSvr = new DataService();

      try
      {
        IDataReader idr;
        if (pUsrId.Trim() != string.Empty)
        {
          // pFilter is passed through as condition text; the Where methods build it as LIKE
          // clauses on UsrDefinition columns.
          if (pFilter.Trim() != string.Empty)
            idr = moDataSvr.USR_PF_UserUnAssignedGetAllByProfWhereByUser(pProfId, pFilter, pUsrId);
          else
            idr = moDataSvr.USR_PF_UserUnAssignedGetAllByProfByUser(pProfId, pUsrId);
        }
        else
        {
          if (pFilter.Trim() != string.Empty)
            idr = moDataSvr.USR_PF_UserUnAssignedGetAllByProfByWhere(pProfId, pFilter);
          else
            idr = moDataSvr.USR_PF_UserUnAssignedGetAllByProf(pProfId);
        }

        // The using statement disposes the reader from whichever of the four branches ran,
        // including when the fold throws.
        using (idr)
        {
          Organizations moOrgs = null;
          User moUsr = null;
          moUsers = new UserCollection();
          EncodeClass _encoder = new EncodeClass();

          while (idr.Read())
          {
            // A new org starts whenever OrgId or UsrId changes from the previous row. Example:
            // rows (U1,O1,A), (U1,O1,B), (U1,O2,C), (U2,O1,D) give U1 with O1{A,B} and O2{C}, and
            // U2 with O1{D}. The last row starts a new org even though OrgId repeats, because the
            // user changed.
            blnNewOrg = (idr["OrgId"].ToString() != strOrgId);
            blnNewUsr = (idr["UsrId"].ToString() != strUserId);

            strOrgId = idr["OrgId"].ToString();
            strUserId = idr["UsrId"].ToString();
            OperationalUnits moUos;
            moUos = new OperationalUnits();
            moUos.UoId = idr["UoId"].ToString();
            moUos.UoDescription = idr["UoDescription"].ToString();


            if (blnNewOrg || blnNewUsr)
            {
              moOrgs = new Organizations();
              moOrgs.OrgId = strOrgId;
              moOrgs.OrgDescription = idr["OrgDescription"].ToString();
              moOrgs.UsrIdParent = strUserId;
            }
            // Units are appended to the current org object. On a row that continues the same user
            // and org, moOrgs is still the org created earlier, so the unit joins it.
            if (moOrgs != null)
              moOrgs.OperationalUnitsCollection.Add(moUos);

            if (blnNewUsr)
            {
              moUsr = new User();
              moUsr.UsrId = strUserId;
              moUsr.UsrLastName = idr["UsrLastName"].ToString();
              moUsr.UsrFirstName = idr["UsrFirstName"].ToString();
              moUsr.UsrGender = idr["UsrGender"].ToString();
              moUsr.UsrEMail = idr["UsrEMail"].ToString();
              // UsrValidate decrypts to a text whose last character is split off from the rest.
              // The code expects at least one character, because Substring with a length of -1
              // throws.
              var _validate = idr["UsrValidate"].ToString();
              var _value = _encoder.Decrypt(ref _validate);
              var _usrid = _value.Substring(0, _value.Length - 1);
              _value = _value.Remove(0, _value.Length - 1);

              bool _valid;

              // The user is added only when the decrypted prefix equals the row's UsrId after
              // trimming and the last character is "1". In every other case moUsr becomes null.
              if ((_usrid.Trim() != strUserId.Trim()) || (_value != "1"))
                _valid = true;
              else
                _valid = false;

              if (moUsers != null)
              {
                if (!_valid)
                  moUsers.Add(moUsr);
                else
                  moUsr = null;
              }
            }

            // While moUsr is null, later rows of the same user attach nothing, because moUsr stays
            // null until a row with a new UsrId creates another User.
            if (moUsr != null)
            {
              if (blnNewOrg || blnNewUsr)
                moUsr.OrganizationsCollection.Add(moOrgs);
            }
          }
        }

        return moUsers;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        // The return expression has already been evaluated before finally runs, so setting moUsers
        // to null does not affect what the caller receives.
        moDataSvr = null;
        moUsers = null;
      }
    }

    /// <summary>
    /// Get count of row in USR_PF_UserUnAssignedGetAllByProf.
    /// </summary>
    /// <return>integer</return>
    public int UserUnAssignedGetAllCountByProf(string pProfId)
    {
      // Only the first row's Count column is read. No rows gives 0, and a value that int.Parse
      // cannot read throws and is logged.
      IDataReader idr;
      int intCount = 0;
      try
      {
        DataService moDataSvr = new DataService();
        idr = moDataSvr.USR_PF_UserUnAssignedGetAllByProfCount(pProfId);
        using (idr)
        {
          if (idr.Read())
          {
            intCount = int.Parse(idr["Count"].ToString());
          }
        }

        return intCount;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
    }

    /// <summary>
    /// Get count of row in USR_PF_UserUnAssignedGetAllByProfByUser.
    /// </summary>
    /// <return>integer</return>
    public int UserUnAssignedGetAllCountByProfByUser(string pProfId, string pUsrId)
    {
      try
      {
        // This counts the users that survive the Validate check in the list query, rather than
        // using the count query used by UserUnAssignedGetAllCountByProf.
        return UserUnAssignedGetAllByProfByUser(pProfId, pUsrId, string.Empty).Count;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
    }

    public UserCollection UserUnAssignedGetAllByProfByWhere(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName)
    {
      // Builds the filter from up to three optional parts, each of the form "column LIKE
      // '%value%'" with single quotes doubled, joined by AND. Example: pUsrId "o'k" and
      // pUsrLastName "Lee" give a UsrId clause with '%o''k%', then AND, then a UsrLastName clause
      // with '%Lee%'. With all three parts null or empty the filter is empty, and the unfiltered
      // query is chosen.
      StringBuilder _stbBuffer;
      string _codUsr = "[UsrDefinition].[UsrId]";
      string _userName = "[UsrDefinition].[UsrFirstName]";
      string _userLastName = "[UsrDefinition].[UsrLastName]";
      _stbBuffer = new StringBuilder();

      if (pUsrId != null && pUsrId != string.Empty)
      {
        // Doubling each quote keeps a quote inside the value from closing the string literal in
        // the filter text.
        pUsrId = pUsrId.Replace("'", "''");
        _stbBuffer.Append(" " + _codUsr + " LIKE '%" + pUsrId + "%' ");
      }

      if (pUsrFirstName != null && pUsrFirstName != string.Empty)
      {
        // AND is added only when an earlier part exists, so a single condition never starts with
        // AND.
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrFirstName = pUsrFirstName.Replace("'", "''");
        _stbBuffer.Append(" " + _userName + " LIKE '%" + pUsrFirstName + "%' ");
      }

      if (pUsrLastName != null && pUsrLastName != string.Empty)
      {
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrLastName = pUsrLastName.Replace("'", "''");
        _stbBuffer.Append(" " + _userLastName + " LIKE '%" + pUsrLastName + "%' ");
      }

      try
      {
        // pUsrId is used only inside the filter. The user argument stays empty, so one of the two
        // unscoped queries runs.
        return UserUnAssignedGetAllByProfByUser(pProfId, string.Empty, _stbBuffer.ToString());
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        _stbBuffer = null;
      }
    }

    public UserCollection UserUnAssignedGetAllByProfByWhereByUser(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName, string pUsrIdLogin)
    {
      // The filter is built the same way as in the unscoped version. pUsrIdLogin is passed as the
      // user argument, so a non-blank login selects the user-scoped queries. A null login throws
      // on Trim.
      StringBuilder _stbBuffer;
      string _codUsr = "[UsrDefinition].[UsrId]";
      string _userName = "[UsrDefinition].[UsrFirstName]";
      string _userLastName = "[UsrDefinition].[UsrLastName]";
      _stbBuffer = new StringBuilder();

      if (pUsrId != null && pUsrId != string.Empty)
      {
        pUsrId = pUsrId.Replace("'", "''");
        _stbBuffer.Append(" " + _codUsr + " LIKE '%" + pUsrId + "%' ");
      }

      if (pUsrFirstName != null && pUsrFirstName != string.Empty)
      {
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrFirstName = pUsrFirstName.Replace("'", "''");
        _stbBuffer.Append(" " + _userName + " LIKE '%" + pUsrFirstName + "%' ");
      }

      if (pUsrLastName != null && pUsrLastName != string.Empty)
      {
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrLastName = pUsrLastName.Replace("'", "''");
        _stbBuffer.Append(" " + _userLastName + " LIKE '%" + pUsrLastName + "%' ");
      }

      try
      {
        return UserUnAssignedGetAllByProfByUser(pProfId, pUsrIdLogin, _stbBuffer.ToString());
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        _stbBuffer = null;
      }
    }

    public int UserUnAssignedGetAllCountByProfByWhere(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName)
    {
      try
      {
        // The count is the number of users the filtered list returns, so users dropped by the
        // Validate check are not counted.
        return UserUnAssignedGetAllByProfByWhere(pProfId, pUsrId, pUsrFirstName, pUsrLastName).Count;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
    }

    public int UserUnAssignedGetAllCountByProfByWhereByUser(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName, string pUsrIdLogin)
    {
      try
      {
        // This counts the users returned by the login-scoped filtered list.
        return UserUnAssignedGetAllByProfByWhereByUser(pProfId, pUsrId, pUsrFirstName, pUsrLastName, pUsrIdLogin).Count;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
    }

    public UserCollection UserAssignedGetAllByProf(string pProfId)
    {
      // Empty strings select the unscoped, unfiltered assigned-users query.
      return UserAssignedGetAllByProfByUser(pProfId, string.Empty, string.Empty);
    }

    public UserCollection UserAssignedGetAllByProfByUser(string pProfId, string pUsrId, string pFilter)
    {
      // The fold is the same as in the unassigned query, but there is no Validate decryption, so
      // every user read is kept. pUsrId and pFilter must not be null, because both are trimmed.
      DataService moDataSvr;
      UserCollection moUsers;
      bool blnNewUsr;
      bool blnNewOrg;
      string strUserId = string.Empty;
      string strOrgId = string.Empty;

      moDataSvr = new DataService();

      try
      {
        IDataReader idr;
        if (pUsrId.Trim() != string.Empty)
        {
          if (pFilter.Trim() != string.Empty)
            idr = moDataSvr.USR_PF_UserAssignedGetAllByProfByWhereByUser(pProfId, pFilter, pUsrId);
          else
            idr = moDataSvr.USR_PF_UserAssignedGetAllByProfByUser(pProfId, pUsrId);
        }
        else
        {
          if (pFilter.Trim() != string.Empty)
            idr = moDataSvr.USR_PF_UserAssignedGetAllByProfByWhere(pProfId, pFilter);
          else
            idr = moDataSvr.USR_PF_UserAssignedGetAllByProf(pProfId);
        }

        using (idr)
        {
          Organizations moOrgs = null;
          User moUsr = null;
          moUsers = new UserCollection();

          while (idr.Read())
          {
            // The same adjacency rule applies: a change of OrgId or UsrId starts a new org, and a
            // change of UsrId also starts a new user.
            blnNewOrg = (idr["OrgId"].ToString() != strOrgId);
            blnNewUsr = (idr["UsrId"].ToString() != strUserId);

            strOrgId = idr["OrgId"].ToString();
            strUserId = idr["UsrId"].ToString();
            OperationalUnits moUos;
            moUos = new OperationalUnits();
            moUos.UoId = idr["UoId"].ToString();
            moUos.UoDescription = idr["UoDescription"].ToString();


            if (blnNewOrg || blnNewUsr)
            {
              moOrgs = new Organizations();
              moOrgs.OrgId = strOrgId;
              moOrgs.OrgDescription = idr["OrgDescription"].ToString();
              moOrgs.UsrIdParent = strUserId;
            }
            if (moOrgs != null)
              moOrgs.OperationalUnitsCollection.Add(moUos);

            if (blnNewUsr)
            {
              moUsr = new User();
              moUsr.UsrId = strUserId;
              moUsr.UsrLastName = idr["UsrLastName"].ToString();
              moUsr.UsrFirstName = idr["UsrFirstName"].ToString();
              moUsr.UsrGender = idr["UsrGender"].ToString();
              moUsr.UsrEMail = idr["UsrEMail"].ToString();

              if (moUsers != null)
                moUsers.Add(moUsr);
            }
            // The org is attached to the user only on the row that created it, so it appears once
            // even though later rows keep adding units to it.
            if (moUsr != null)
            {
              if (blnNewOrg || blnNewUsr)
                moUsr.OrganizationsCollection.Add(moOrgs);
            }
          }
        }

        return moUsers;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moUsers = null;
      }
    }

    public int UserAssignedGetAllCountByProf(string pProfId)
    {
      try
      {
        // The count is the number of assigned users, not rows; a user with several units counts
        // once.
        return UserAssignedGetAllByProf(pProfId).Count;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
    }

    public int UserAssignedGetAllCountByProfByUser(string pProfId, string pUsrId)
    {
      try
      {
        // This counts the assigned users visible through the pUsrId-scoped query.
        return UserAssignedGetAllByProfByUser(pProfId, pUsrId, string.Empty).Count;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
    }

    public UserCollection UserAssignedGetAllByProfByWhere(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName)
    {
      // The filter is built exactly as in UserUnAssignedGetAllByProfByWhere and sent with an empty
      // user argument.
      StringBuilder _stbBuffer;
      string _codUsr = "[UsrDefinition].[UsrId]";
      string _userName = "[UsrDefinition].[UsrFirstName]";
      string _userLastName = "[UsrDefinition].[UsrLastName]";
      _stbBuffer = new StringBuilder();

      if (pUsrId != null && pUsrId != string.Empty)
      {
        pUsrId = pUsrId.Replace("'", "''");
        _stbBuffer.Append(" " + _codUsr + " LIKE '%" + pUsrId + "%' ");
      }

      if (pUsrFirstName != null && pUsrFirstName != string.Empty)
      {
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrFirstName = pUsrFirstName.Replace("'", "''");
        _stbBuffer.Append(" " + _userName + " LIKE '%" + pUsrFirstName + "%' ");
      }

      if (pUsrLastName != null && pUsrLastName != string.Empty)
      {
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrLastName = pUsrLastName.Replace("'", "''");
        _stbBuffer.Append(" " + _userLastName + " LIKE '%" + pUsrLastName + "%' ");
      }

      try
      {
        return UserAssignedGetAllByProfByUser(pProfId, string.Empty, _stbBuffer.ToString());
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        _stbBuffer = null;
      }
    }

    public UserCollection UserAssignedGetAllByProfByWhereByUser(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName, string pUsrIdLogin)
    {
      // The filter is built as above, with pUsrIdLogin choosing the user-scoped assigned queries.
      StringBuilder _stbBuffer;
      string _codUsr = "[UsrDefinition].[UsrId]";
      string _userName = "[UsrDefinition].[UsrFirstName]";
      string _userLastName = "[UsrDefinition].[UsrLastName]";
      _stbBuffer = new StringBuilder();

      if (pUsrId != null && pUsrId != string.Empty)
      {
        pUsrId = pUsrId.Replace("'", "''");
        _stbBuffer.Append(" " + _codUsr + " LIKE '%" + pUsrId + "%' ");
      }

      if (pUsrFirstName != null && pUsrFirstName != string.Empty)
      {
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrFirstName = pUsrFirstName.Replace("'", "''");
        _stbBuffer.Append(" " + _userName + " LIKE '%" + pUsrFirstName + "%' ");
      }

      if (pUsrLastName != null && pUsrLastName != string.Empty)
      {
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrLastName = pUsrLastName.Replace("'", "''");
        _stbBuffer.Append(" " + _userLastName + " LIKE '%" + pUsrLastName + "%' ");
      }

      try
      {
        return UserAssignedGetAllByProfByUser(pProfId, pUsrIdLogin, _stbBuffer.ToString());
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        _stbBuffer = null;
      }
    }

    public int UserAssignedGetAllCountByProfByWhere(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName)
    {
      try
      {
        // This counts the users of the filtered assigned list.
        return UserAssignedGetAllByProfByWhere(pProfId, pUsrId, pUsrFirstName, pUsrLastName).Count;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
    }
    public int UserAssignedGetAllCountByProfByWhereByUser(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName, string pUsrIdLogin)
    {
      try
      {
        // This counts the users of the login-scoped filtered assigned list.
        return UserAssignedGetAllByProfByWhereByUser(pProfId, pUsrId, pUsrFirstName, pUsrLastName, pUsrIdLogin).Count;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
    }

    /// <summary>
    /// Get Users and Verticals that are not assigned to a Profile.
    /// </summary>
    /// <return>UserCollection</return>
    public UserCollection UsrVerticalsUnAssignedGetAllByProf(string pProfId)
    {
      DataService moDataSvr = new DataService();
      DataTable moDT = new DataTable();
      DataTable moDTVerticalsProfiles = new DataTable();
      UserCollection moUsersCollection;

      try
      {
        // The vertical rows, the verticals-to-profiles map for secondary users and the unassigned
        // user list are read separately, then merged by GetUserVerticalCollectionSorted.
        moDT.Load(moDataSvr.VTL_PF_UsrUnAssignedGetAllByProf(pProfId));
        moDTVerticalsProfiles = GetAllVerticalsProfilesBySecondaryUsers();
        // This user list already excludes users that fail the Validate check, so their vertical
        // rows are not matched to an existing user in the merge.
        moUsersCollection = this.UserUnAssignedGetAllByProf(pProfId);

        return GetUserVerticalCollectionSorted(moDT, moDTVerticalsProfiles, moUsersCollection);
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moDT = null;
        moDTVerticalsProfiles = null;
        moUsersCollection = null;
      }
    }

    /// <summary>
    /// Get Users and Verticals that are not assigned to a Profile, by UsrId.
    /// </summary>
    /// <return>UserCollection</return>
    public UserCollection UsrVerticalsUnAssignedGetAllByProfByUser(string pProfId, string pUsrId)
    {
      DataService moDataSvr = new DataService();
      DataTable moDT = new DataTable();
      DataTable moDTVerticalsProfiles = new DataTable();
      UserCollection moUsersCollection;

      try
      {
        // The vertical query and the user list are both scoped by pUsrId, so the merge pairs rows
        // and users from the same scope.
        moDT.Load(moDataSvr.VTL_PF_UsrUnAssignedGetAllByProfByUser(pProfId, pUsrId));
        moDTVerticalsProfiles = GetAllVerticalsProfilesBySecondaryUsers();
        moUsersCollection = UserUnAssignedGetAllByProfByUser(pProfId, pUsrId, string.Empty);

        return GetUserVerticalCollectionSorted(moDT, moDTVerticalsProfiles, moUsersCollection);
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moDT = null;
        moDTVerticalsProfiles = null;
        moUsersCollection = null;
      }
    }

    /// <summary>
    /// Get Users and Verticals that are not assigned to a Profile, by there name or userid..
    /// </summary>
    /// <return>UserCollection</return>
    public UserCollection UsrVerticalsUnAssignedGetAllByProfWhere(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName)
    {
      // The filter is built the same way as the Where list methods. The built text goes to the
      // vertical query, and the escaped parameters are passed on to
      // UserUnAssignedGetAllByProfByWhere for the user list.
      DataService moDataSvr;
      DataTable moDT;
      DataTable moDTVerticalsProfiles;
      UserCollection moUsersCollection;
      StringBuilder _stbBuffer;
      string _codUsr = "[UsrDefinition].[UsrId]";
      string _userName = "[UsrDefinition].[UsrFirstName]";
      string _userLastName = "[UsrDefinition].[UsrLastName]";

      _stbBuffer = new StringBuilder();

      if (pUsrId != null && pUsrId != string.Empty)
      {
        pUsrId = pUsrId.Replace("'", "''");
        _stbBuffer.Append(" " + _codUsr + " LIKE '%" + pUsrId + "%' ");
      }

      if (pUsrFirstName != null && pUsrFirstName != string.Empty)
      {
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrFirstName = pUsrFirstName.Replace("'", "''");
        _stbBuffer.Append(" " + _userName + " LIKE '%" + pUsrFirstName + "%' ");
      }

      if (pUsrLastName != null && pUsrLastName != string.Empty)
      {
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrLastName = pUsrLastName.Replace("'", "''");
        _stbBuffer.Append(" " + _userLastName + " LIKE '%" + pUsrLastName + "%' ");
      }

      moDataSvr = new DataService();
      moDT = new DataTable();
      moDTVerticalsProfiles = new DataTable();

      try
      {
        moDT.Load(moDataSvr.VTL_PF_UsrUnAssignedGetAllByProfWhere(pProfId, _stbBuffer.ToString()));
        moDTVerticalsProfiles = GetAllVerticalsProfilesBySecondaryUsers();
        moUsersCollection = UserUnAssignedGetAllByProfByWhere(pProfId, pUsrId, pUsrFirstName, pUsrLastName);

        return GetUserVerticalCollectionSorted(moDT, moDTVerticalsProfiles, moUsersCollection);
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moDT = null;
        moDTVerticalsProfiles = null;
        moUsersCollection = null;
      }
    }

    public UserCollection UsrVerticalsUnAssignedGetAllByProfWhereByUser(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName, string pUsrIdLogin)
    {
      DataService moDataSvr;
      DataTable moDT;
      DataTable moDTVerticalsProfiles;
      UserCollection moUsersCollection;
      StringBuilder _stbBuffer;
      string _codUsr = "[UsrDefinition].[UsrId]";
      string _userName = "[UsrDefinition].[UsrFirstName]";
      string _userLastName = "[UsrDefinition].[UsrLastName]";

      _stbBuffer = new StringBuilder();

      if (pUsrId != null && pUsrId != string.Empty)
      {
        pUsrId = pUsrId.Replace("'", "''");
        _stbBuffer.Append(" " + _codUsr + " LIKE '%" + pUsrId + "%' ");
      }

      if (pUsrFirstName != null && pUsrFirstName != string.Empty)
      {
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrFirstName = pUsrFirstName.Replace("'", "''");
        _stbBuffer.Append(" " + _userName + " LIKE '%" + pUsrFirstName + "%' ");
      }

      if (pUsrLastName != null && pUsrLastName != string.Empty)
      {
        if (_stbBuffer.ToString() != string.Empty)
          _stbBuffer.Append(" AND ");
        pUsrLastName = pUsrLastName.Replace("'", "''");
        _stbBuffer.Append(" " + _userLastName + " LIKE '%" + pUsrLastName + "%' ");
      }

      moDataSvr = new DataService();
      moDT = new DataTable();
      moDTVerticalsProfiles = new DataTable();

      try
      {

        // The vertical query receives the login and the filter. The user list below is also scoped
        // by pUsrIdLogin.
        moDT.Load(moDataSvr.VTL_PF_UsrUnAssignedGetAllByProfWhereByUser(pProfId, pUsrIdLogin, _stbBuffer.ToString()));
        moDTVerticalsProfiles = GetAllVerticalsProfilesBySecondaryUsers();
        moUsersCollection = UserUnAssignedGetAllByProfByWhereByUser(pProfId, pUsrId, pUsrFirstName, pUsrLastName, pUsrIdLogin);

        return GetUserVerticalCollectionSorted(moDT, moDTVerticalsProfiles, moUsersCollection);
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moDT = null;
        moDTVerticalsProfiles = null;
        moUsersCollection = null;
      }
    }

    UserCollection GetUserVerticalCollectionSorted(DataTable poDT, DataTable poDTVerticalsProfiles, UserCollection poUsersCollection)
    {
      // First, each user already in poUsersCollection receives the vertical of every row with the
      // same trimmed UsrId, and each such row is marked deleted so that it is used only once.
      // Next, the remaining rows become new users that carry only an id, names and verticals.
      // Finally all users are sorted by UsrId into a new collection. poUsersCollection itself is
      // modified along the way.
      VerticalCollection moVerticalCol;
      moVerticalCol = new VerticalCollection();
      User moUser;
      bool _blnInit;
      string _strUsrIdParent;
      string _strUsrLastName;
      string _strUsrFirstName;
      List<User> _MoUserCollectionSorted;

      _blnInit = false;
      _strUsrIdParent = string.Empty;
      _strUsrLastName = string.Empty;
      _strUsrFirstName = string.Empty;

      if (poUsersCollection != null)
      {
        foreach (User _item in (ArrayList)poUsersCollection)
        {
          foreach (DataRow _rowuser in poDT.Rows)
          {
            if (_rowuser.RowState != DataRowState.Deleted)
            {
              if (_item.UsrId.Trim() == _rowuser["UsrId"].ToString().Trim())
              {
                Vertical _MoVertical = new Vertical();
                // VerticalId must parse as an Int32; a non-numeric value throws and is logged by
                // the public caller.
                _MoVertical.Id = Int32.Parse(_rowuser["VerticalId"].ToString());
                _MoVertical.Name = _rowuser["VerticalName"].ToString();
                _MoVertical.Description = _rowuser["VerticalDescription"].ToString();

                _MoVertical.UserSecondaryProfile = string.Empty;

                // For rows whose UserTypeName is "USRSECONDARY" in any case, UserSecondaryProfile
                // takes the ProfId of the first map row with the same vertical id. For any other
                // row it stays empty.
                if (_rowuser["UserTypeName"].ToString().ToUpper() == "USRSECONDARY")
                {
                  foreach (DataRow _row in poDTVerticalsProfiles.Rows)
                  {
                    if (Int32.Parse(_row["VerticalId"].ToString()) == _MoVertical.Id)
                    {
                      _MoVertical.UserSecondaryProfile = _row["ProfId"].ToString();
                      break;
                    }
                  }
                }

                _item.VerticalCollection.Add(_MoVertical);
                // Delete only marks the row, and the changes are never accepted, so the rows keep
                // their indices in the loop below, which skips marked rows.
                _rowuser.Delete();
              }
            }
          }
        }
      }

      // The remaining rows are grouped by UsrId in the order they come. Example: (U3,v1), (U3,v2),
      // (U4,v1) produce U3 with {v1, v2} when U4 appears, and U4 with {v1} after the loop. A user
      // flush happens only on an id change after the first row, which is what _blnInit tracks.
      for (int intCounter = 0; intCounter < poDT.Rows.Count; intCounter++)
      {
        if (poDT.Rows[intCounter].RowState != System.Data.DataRowState.Deleted)
        {
          if (poDT.Rows[intCounter]["UsrId"].ToString() != _strUsrIdParent)
          {
            if (_blnInit == true)
            {
              moUser = new User();
              moUser.UsrLastName = _strUsrLastName;
              moUser.UsrFirstName = _strUsrFirstName;
              moUser.UsrId = _strUsrIdParent;
              moUser.VerticalCollection = moVerticalCol;
              poUsersCollection.Add(moUser);

              moVerticalCol = new VerticalCollection();
            }
          }

          Vertical MoVerticalUsr = new Vertical();
          MoVerticalUsr.Id = Int32.Parse(poDT.Rows[intCounter]["VerticalId"].ToString());
          MoVerticalUsr.Name = poDT.Rows[intCounter]["VerticalName"].ToString();
          MoVerticalUsr.Description = poDT.Rows[intCounter]["VerticalDescription"].ToString();

          _strUsrLastName = poDT.Rows[intCounter]["UsrLastName"].ToString();
          _strUsrFirstName = poDT.Rows[intCounter]["UsrFirstName"].ToString();
          _strUsrIdParent = poDT.Rows[intCounter]["UsrId"].ToString();
          _blnInit = true;

          moVerticalCol.Add(MoVerticalUsr);
        }
      }

      // The last group is flushed after the loop, because no id change follows it. With no
      // remaining rows, nothing is added.
      if (moVerticalCol.Count > 0)
      {
        moUser = new User();
        moUser.UsrLastName = _strUsrLastName;
        moUser.UsrFirstName = _strUsrFirstName;
        moUser.UsrId = _strUsrIdParent;
        moUser.VerticalCollection = moVerticalCol;
        poUsersCollection.Add(moUser);

        moVerticalCol = new VerticalCollection();
      }

      _MoUserCollectionSorted = new List<User>();

      // orderby uses the default string comparer, so users from both passes are ordered by UsrId
      // regardless of which pass added them.
      _MoUserCollectionSorted = ((from p in poUsersCollection.Cast<User>().ToList()
                                  orderby p.UsrId
                                  select p).ToList());

      UserCollection list = new UserCollection();
      list.AddRange(_MoUserCollectionSorted.ToArray());

      return list;
    }

    /// <summary>
    /// Get Users and Verticals that are assigned to a Profile.
    /// </summary>
    /// <return>UserVerticals</return>
    public UserVerticals UsrVerticalsAssignedGetAllByProfByUo(string pProfId)
    {
      // Builds UserVertical entries from a single query whose rows are grouped by UsrId. Unlike
      // GetUserVerticalCollectionSorted, the last group is flushed inside the loop, and no
      // existing user list is merged in. An empty result returns an empty collection.
      DataService moDataSvr;
      DataTable moDT;
      UserVerticals moUserVerticalCollection;
      UserVertical moUser;
      UserVerticalEntities.Vertical moVertical;
      UserVerticalEntities.VerticalCollection moVerticalCol;

      try
      {
        moDataSvr = new DataService();
        moDT = new DataTable();
        moUserVerticalCollection = new UserVerticals();
        moDT.Load(moDataSvr.VTL_PF_UsrAssignedGetAllByProfByUo(pProfId));

        moVertical = new UserVerticalEntities.Vertical();
        moVerticalCol = new UserVerticalEntities.VerticalCollection();
        string _strUsrIdParent;
        string _strUsrLastName;
        string _strUsrFirstName;
        bool _blnInit = false;
        _strUsrIdParent = string.Empty;
        _strUsrLastName = string.Empty;
        _strUsrFirstName = string.Empty;

        for (int intCounter = 0; intCounter < moDT.Rows.Count; intCounter++)
        {
          // An id change flushes the previous user's verticals and starts a fresh collection. The
          // first row skips the flush because _blnInit is still false.
          if (moDT.Rows[intCounter]["UsrId"].ToString() != _strUsrIdParent)
          {
            if (_blnInit == true)
            {
              moUser = new UserVertical();
              moUser.UsrLastName = _strUsrLastName;
              moUser.UsrFirstName = _strUsrFirstName;
              moUser.UsrId = _strUsrIdParent;
              moUser.VerticalCollection = moVerticalCol;
              moUserVerticalCollection.Add(moUser);

              moVerticalCol = new UserVerticalEntities.VerticalCollection();
            }
          }

          moVertical = new UserVerticalEntities.Vertical();
          moVertical.Id = Int32.Parse(moDT.Rows[intCounter]["VerticalId"].ToString());
          moVertical.Name = moDT.Rows[intCounter]["VerticalName"].ToString();
          moVertical.Description = moDT.Rows[intCounter]["VerticalDescription"].ToString();
          _strUsrLastName = moDT.Rows[intCounter]["UsrLastName"].ToString();
          _strUsrFirstName = moDT.Rows[intCounter]["UsrFirstName"].ToString();
          _strUsrIdParent = moDT.Rows[intCounter]["UsrId"].ToString();
          _blnInit = true;
          moVerticalCol.Add(moVertical);

          // This test is true only on the last row. Example: rows (A,1), (A,2), (B,3) flush A when
          // B appears at index 2, and flush B here because 3 - 2 == 1.
          if (((moDT.Rows.Count) - intCounter) == 1)
          {
            moUser = new UserVertical();
            moUser.UsrLastName = _strUsrLastName;
            moUser.UsrFirstName = _strUsrFirstName;
            moUser.UsrId = _strUsrIdParent;
            moUser.VerticalCollection = moVerticalCol;
            moUserVerticalCollection.Add(moUser);

            moVerticalCol = new UserVerticalEntities.VerticalCollection();
          }
        }

        return moUserVerticalCollection;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moDT = null;
        moUserVerticalCollection = null;
        moUser = null;
        moVerticalCol = null;
        moVertical = null;
      }
    }

    /// <summary>
    /// Get Users and Verticals that are assigned to a Profile.
    /// </summary>
    /// <return>UserCollection</return>
    public UserCollection UsrVerticalsAssignedGetAllByProf(string pProfId)
    {
      DataService moDataSvr;
      DataTable moDT;
      UserCollection moUsersCollection;

      moDataSvr = new DataService();
      moDT = new DataTable();

      try
      {
        // The vertical rows are only read and never consumed. Rows whose user is not in the
        // assigned list are ignored, and no secondary profile is set.
        moDT.Load(moDataSvr.VTL_PF_UsrAssignedGetAllByProf(pProfId));
        moUsersCollection = UserAssignedGetAllByProf(pProfId);

        if (moUsersCollection != null)
        {
          foreach (User _item in (ArrayList)moUsersCollection)
          {
            foreach (DataRow _user in moDT.Rows)
            {
              // Every user is compared with every row, so each matching row adds one Vertical.
              // Duplicate rows would add duplicate verticals.
              if (_item.UsrId.Trim() == _user["UsrId"].ToString().Trim())
              {
                Vertical _MoVertical = new Vertical();
                _MoVertical.Id = Int32.Parse(_user["VerticalId"].ToString());
                _MoVertical.Name = _user["VerticalName"].ToString();
                _MoVertical.Description = _user["VerticalDescription"].ToString();

                _item.VerticalCollection.Add(_MoVertical);
              }
            }
          }
        }

        return moUsersCollection;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moDT = null;
        moUsersCollection = null;
      }
    }

    /// <summary>
    /// Get Users and Verticals that are assigned to a Profile by UsrId.
    /// </summary>
    /// <return>UserCollection</return>
    public UserCollection UsrVerticalsAssignedGetAllByProfByUser(string pProfId, string pUsrId)
    {
      DataService moDataSvr;
      DataTable moDT;
      UserCollection moUsersCollection;

      moDataSvr = new DataService();
      moDT = new DataTable();

      try
      {
        // The vertical rows cover the whole profile, but only users returned by the pUsrId-scoped
        // list receive them.
        moDT.Load(moDataSvr.VTL_PF_UsrAssignedGetAllByProf(pProfId));
        moUsersCollection = UserAssignedGetAllByProfByUser(pProfId, pUsrId, string.Empty);

        if (moUsersCollection != null)
        {
          foreach (User _item in (ArrayList)moUsersCollection)
          {
            foreach (DataRow _user in moDT.Rows)
            {
              if (_item.UsrId.Trim() == _user["UsrId"].ToString().Trim())
              {
                Vertical _MoVertical = new Vertical();
                _MoVertical.Id = Int32.Parse(_user["VerticalId"].ToString());
                _MoVertical.Name = _user["VerticalName"].ToString();
                _MoVertical.Description = _user["VerticalDescription"].ToString();

                _item.VerticalCollection.Add(_MoVertical);
              }
            }
          }
        }

        return moUsersCollection;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moDT = null;
        moUsersCollection = null;
      }
    }


    /// <summary>
    /// Get Users and Verticals that are assigned to a Profile by there name or userid..
    /// </summary>
    /// <return>UserCollection</return>
    public UserCollection UsrVerticalsAssignedGetAllByProfWhere(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName)
    {
      // The filtered assigned user list decides which users appear. Each of them gets its rows
      // from the profile-wide vertical query.
      DataService moDataSvr;
      DataTable moDT;
      UserCollection moUsersCollection;

      moDataSvr = new DataService();
      moDT = new DataTable();

      try
      {
        moDT.Load(moDataSvr.VTL_PF_UsrAssignedGetAllByProf(pProfId));
        moUsersCollection = UserAssignedGetAllByProfByWhere(pProfId, pUsrId, pUsrFirstName, pUsrLastName);

        if (moUsersCollection != null)
        {
          foreach (User _item in (ArrayList)moUsersCollection)
          {
            foreach (DataRow _user in moDT.Rows)
            {
              if (_item.UsrId.Trim() == _user["UsrId"].ToString().Trim())
              {
                Vertical _MoVertical = new Vertical();
                _MoVertical.Id = Int32.Parse(_user["VerticalId"].ToString());
                _MoVertical.Name = _user["VerticalName"].ToString();
                _MoVertical.Description = _user["VerticalDescription"].ToString();

                _item.VerticalCollection.Add(_MoVertical);
              }
            }
          }
        }

        return moUsersCollection;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moDT = null;
        moUsersCollection = null;
      }
    }

    public UserCollection UsrVerticalsAssignedGetAllByProfWhereByUser(string pProfId, string pUsrId, string pUsrFirstName, string pUsrLastName, string pUsrIdLogin)
    {
      // The login-scoped filtered list decides which users appear, and the vertical rows again
      // cover the whole profile.
      DataService moDataSvr;
      DataTable moDT;
      UserCollection moUsersCollection;

      moDataSvr = new DataService();
      moDT = new DataTable();

      try
      {
        moDT.Load(moDataSvr.VTL_PF_UsrAssignedGetAllByProf(pProfId));
        moUsersCollection = UserAssignedGetAllByProfByWhereByUser(pProfId, pUsrId, pUsrFirstName, pUsrLastName, pUsrIdLogin);

        if (moUsersCollection != null)
        {
          foreach (User _item in (ArrayList)moUsersCollection)
          {
            foreach (DataRow _user in moDT.Rows)
            {
              if (_item.UsrId.Trim() == _user["UsrId"].ToString().Trim())
              {
                Vertical _MoVertical = new Vertical();
                _MoVertical.Id = Int32.Parse(_user["VerticalId"].ToString());
                _MoVertical.Name = _user["VerticalName"].ToString();
                _MoVertical.Description = _user["VerticalDescription"].ToString();

                _item.VerticalCollection.Add(_MoVertical);
              }
            }
          }
        }

        return moUsersCollection;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        moDT = null;
        moUsersCollection = null;
      }
    }

    public bool IsDataBaseModificated()
    {
      // Returns true at the first user-vertical row whose Validate decrypts to empty or to a text
      // other than "VerticalId|ProfId|UsrId" built from the row's own trimmed columns. Returns
      // false when every row matches or there are no rows. The UsersAddToProfile overloads write
      // Validate in the form this check expects.
      DataService objDataSvr = new DataService();
      try
      {
        using (IDataReader objIDataReader = objDataSvr.VTL_PF_UserVerticalGetAll())
        {
        while (objIDataReader.Read())
        {
          string moVerticalId = objIDataReader["VerticalId"].ToString().Trim();
          string moProfId = objIDataReader["ProfId"].ToString().Trim();
          string moUsrId = objIDataReader["UsrId"].ToString().Trim();
          string moValidate = objIDataReader["Validate"].ToString().Trim();
          // UsrDecryptData logs a decryption failure and throws. The catch below wraps that
          // exception in another, whose message contains the full text of the original.
          moValidate = UsrDecryptData(ref moValidate);

          //Primero verifica si hubo error al desencriptar.
          if (moValidate == string.Empty)
            return true;

          //Compara valores con los estan en la base de datos que could be desconocido de la aplicación.
          if ((moVerticalId + "|" + moProfId + "|" + moUsrId).Trim() != (moValidate.Trim()))
            return true;
        }
        }
        // This is reached only after the reader is exhausted without a mismatch, including the
        // case of an empty table.
        return false;
      }
      catch (System.Exception e)
      {
        throw new System.Exception("Error: problem when try to consult if data of verticals, profiles and users is correct.\n\rDetail: " + e.ToString());
      }
    }

    public bool GetUserIsInDefaultProfile(string pOrgId, string pUoId, string pProfId, string pUsrId)
    {
      DataService objDataSvr = new DataService();
      try
      {
        // Scans the default-profile rows for the trimmed pProfId and returns true on the first row
        // whose trimmed org, unit and user equal the trimmed arguments. All four arguments are
        // trimmed, so none may be null.
        using (IDataReader objIDataReader = objDataSvr.USR_PF_UserGetAllByProfDefault(pProfId.Trim()))
        {
          while (objIDataReader.Read())
          {
            if (objIDataReader["OrgId"].ToString().Trim() == pOrgId.Trim() &&
                objIDataReader["UoId"].ToString().Trim() == pUoId.Trim() &&
                objIDataReader["UsrId"].ToString().Trim() == pUsrId.Trim())
            {
              // The reader is closed explicitly before returning; the enclosing using disposes it
              // again on exit.
              objIDataReader.Close();
              return true;
            }
          }
          objIDataReader.Close();
        }
        return false;
      }
      catch (System.Exception e)
      {
        // The failure is not logged to the queue here. It is wrapped in a new exception that
        // carries the original's text.
        throw new System.Exception("Error: problem when try to consult the users assigned by one default profile.\n\rDetail: " + e.ToString());
      }
      finally
      {
        objDataSvr = null;
      }
    }

    public DataTable GetAllVerticalsProfilesBySecondaryUsers()
    {
      // Returns the verticals-to-profiles rows for secondary users after removing two kinds of
      // row. The first kind has a non-empty ProfId that fails the Validate check. The second kind
      // repeats the VerticalId of the row just before it. GetUserVerticalCollectionSorted then
      // takes the first ProfId per vertical from what remains.
      EncodeClass _encoder = new EncodeClass();

      DataService moDataSvr = new DataService();
      DataTable moDTVerticalsProfs = new DataTable();

      try
      {
        moDTVerticalsProfs.Load(moDataSvr.VTL_PF_GetVerticalsProfilesBySecondaryUser());

        for (int intCounter = 0; intCounter < moDTVerticalsProfs.Rows.Count; intCounter++)
        {
          // Rows with an empty ProfId skip the Validate check and go straight to the duplicate
          // test.
          if (moDTVerticalsProfs.Rows[intCounter]["ProfId"].ToString().Trim() != string.Empty)
          {
            string Data2Csc = moDTVerticalsProfs.Rows[intCounter]["VerticalId"].ToString().Trim() + "|" + moDTVerticalsProfs.Rows[intCounter]["ProfId"].ToString().Trim();
            string Validate = moDTVerticalsProfs.Rows[intCounter]["Validate"].ToString();
            // The decrypted value has its last "|"-separated part dropped before the comparison.
            // Example: "4|P02|U9" becomes "4|P02" and matches a row with VerticalId 4 and ProfId
            // P02. A non-empty value without "|" gives an index of -1, so Substring throws and the
            // error is logged and rethrown.
            string pMsg = _encoder.Decrypt(ref Validate).Trim();

            if (pMsg.Trim() != string.Empty)
            {
              pMsg = pMsg.Substring(0, pMsg.LastIndexOf("|")).Trim();
            }

            // An empty decryption stays empty and never equals the key, which contains "|", so
            // such a row is removed.
            if ((Data2Csc != pMsg))
            {
              // AcceptChanges right after Delete removes the row for good, so the next row moves
              // into this index. Stepping intCounter back makes the loop revisit that index. At
              // index 0 it goes to -1 and then back to 0.
              moDTVerticalsProfs.Rows[intCounter].Delete();
              moDTVerticalsProfs.AcceptChanges();
              intCounter = intCounter - 1; //To record move back.
              continue;
            }
          }

          // The duplicate test compares only with the row just before, so it removes repeated
          // verticals only when their rows are adjacent. The earlier row kept for a vertical is
          // the one that remains.
          if (intCounter > 0)
          {
            if (!((moDTVerticalsProfs.Rows[intCounter - 1]) == null) && moDTVerticalsProfs.Rows[intCounter - 1].RowState != DataRowState.Deleted)
              if (moDTVerticalsProfs.Rows[intCounter - 1]["VerticalId"].ToString() == moDTVerticalsProfs.Rows[intCounter]["VerticalId"].ToString())
              {
                moDTVerticalsProfs.Rows[intCounter].Delete();
                moDTVerticalsProfs.AcceptChanges();
                intCounter = intCounter - 1; //To record move back.
                continue;
              }
          }
        }

        // Every remaining row has been accepted, so the returned table has no pending deletions,
        // and all of its rows can be read directly.
        return moDTVerticalsProfs;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        throw;
      }
      finally
      {
        moDataSvr = null;
        _encoder = null;
      }
    }
    #region Private

    private string UsrDecryptData(ref string pVerticalRelation)
    {
      EncodeClass objEncode = new EncodeClass();
      string _verticalUsrProf;

      try
      {
        // The ref argument is passed on to Decrypt as ref, so any change Decrypt makes to it also
        // reaches the caller's variable. The result is trimmed.
        _verticalUsrProf = objEncode.Decrypt(ref pVerticalRelation).Trim();
        return _verticalUsrProf;
      }
      catch (System.Exception e)
      {
        LogManager.SendToMessageQueue((EntityConverter.Fill(e, "UserManager")));
        // The failure is logged first and then rethrown as a new exception whose message embeds
        // the original's full text.
        throw new System.Exception("Error: problemas al intentar desencriptar datos del usuario con un vertical.\n\rDetalle: " + e.ToString());
      }
      finally
      {
      }
    }

    #endregion
  }
  #endregion Public Class
}
