/*
 * Message contracts for setting up storage: adding a site, a document library within a site, and
 * folders along a path in a list, each answered with a boolean Result. Each request's
 * GetDescripcion formats its string fields into a single descriptive line.
 */
using ServiceInterface.TorvaTra.Bases;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace ServiceInterface.TorvaTra.MessageContracts
{
    #region Add Document Library
    [MessageContract]
    public class AddDocumentLibraryRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public String SiteUrl { get; set; }

        [MessageBodyMember(Order = 1)]
        public String Title { get; set; }

        [MessageBodyMember(Order = 2)]
        public String Description { get; set; }

        [MessageBodyMember(Order = 3)]
        public String Url { get; set; }

        public override string GetDescripcion()
        {
            // Labels SiteUrl as RootUrl in the text; string.Format turns a null argument into
            // empty text, so a request with only Title "Docs" set gives "RootUrl:  - Title: Docs -
            // Description:  - Url: ".
            return string.Format("RootUrl: {0} - Title: {1} - Description: {2} - Url: {3}", SiteUrl, Title, Description, Url);
        }
    }

    [MessageContract]
    public class AddDocumentLibraryResponse
    {
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }
    }

    #endregion

    #region Add Folders
    [MessageContract]
    public class AddFoldersRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public String SiteUrl { get; set; }

        [MessageBodyMember(Order = 1)]
        public String ListTitle { get; set; }

        [MessageBodyMember(Order = 2)]
        public String Path { get; set; }

        public override string GetDescripcion()
        {
            // The trailing space is part of the format: SiteUrl "s", ListTitle "L" and Path "a/b"
            // give "RootUrl: s - List: L - Path: a/b ".
            return string.Format("RootUrl: {0} - List: {1} - Path: {2} ", SiteUrl, ListTitle, Path);
        }
    }

    [MessageContract]
    public class AddFoldersResponse
    {
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }
    }

    #endregion

    #region Add Site
    [MessageContract]
    public class AddSiteRequest : RequestBase
    {
        [MessageBodyMember(Order = 0)]
        public String SiteUrl { get; set; }

        [MessageBodyMember(Order = 1)]
        public String Title { get; set; }

        public override string GetDescripcion()
        {
            return string.Format("SiteUrl: {0} - Title: {1}", SiteUrl, Title);
        }
    }

    [MessageContract]
    public class AddSiteResponse
    {
        [MessageBodyMember(Order = 0)]
        public bool Result { get; set; }
    }

    #endregion
}
