/*
 * Plain data holders forming a three-level tree: an OrgUoProfBE holds a list of UoProfBE, and each
 * of those holds a list of ProfBE. None has logic, so the lists start null.
 */
using System;
using System.Collections.Generic;

namespace BusinessEntities.UsrManager.OrgUoProf
{
    public class OrgUoProfBE
    {
        public string OrgId { get; set; }
        public string OrgDescription { get; set; }
        public List<UoProfBE> ListUoProfBE { get; set; }
    }

    public class ProfBE
    {
        public string ProfID { get; set; }
        public string ProfDescription { get; set; }
        public Boolean Default { get; set; }
    }

    public class UoProfBE
    {
        public string UoId { get; set; }
        public string UoDescription { get; set; }
        public List<ProfBE> ListProfBE { get; set; }
    } 
}
