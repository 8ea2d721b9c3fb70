/*
 * Builds a page URL for each page-request command under one project's page root and writes it into
 * the command's ReturnUrl instead of returning it. The constructor fixes that root once. Every
 * handler appends its page path through GetPageUrl. All of them except a center-page command with
 * WithoutRandom set then add a "_t" query parameter holding the current tick count, so successive
 * calls give different URLs.
 */
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using GarroRa.Commands.PageUrls;

namespace GarroRa.Handlers
{
    /// <summary>
    /// One instance serves sixteen command types. Its only state is the read-only root string, so
    /// the handlers can run in any order and any number of times.
    /// </summary>
    class PageUrlHandlers
        : ICommandHandler<GetMbsPageCommand>,
          ICommandHandler<GetUnitProjectsPageCommand>,
          ICommandHandler<GetTablePackageDetailsPageCommand>,
          ICommandHandler<GetTablePackageEditPageCommand>,
          ICommandHandler<GetCenterPageCommand>, ICommandHandler<
              GetInfoAttachmentPageCommand>,
          ICommandHandler<GetInfoResultAttachmentPageCommand>,
          ICommandHandler<GetInfoDetailsPageCommand>,
          ICommandHandler<GetCopyPackagePageCommand>,
          ICommandHandler<GetProjectPackagePageCommand>,
          ICommandHandler<GetTemplatePackagePageCommand>,
          ICommandHandler<GetPackage4EnterprisePageCommand>,
          ICommandHandler<GetTableProjectSelectorPageCommand>,
          ICommandHandler<GetRemarkPageCommand>,
          ICommandHandler<GetPackageSelectorPageCommand>,
          ICommandHandler<GetInfoSubmitPageCommand>
    {
        /// <summary>
        /// This is the root shared by all pages: base "B" and project 7 give "B/7".
        /// </summary>
        readonly string _projectPageUrl;

        public PageUrlHandlers(long projectId, string projectPageUrlBase)
        {
            // Concatenation adds exactly one separator, so a base that already ends in "/" yields
            // a doubled slash. A null base is treated as empty by string concatenation, giving
            // "/7".
            _projectPageUrl = projectPageUrlBase + "/" + projectId;
        }

        const string MbsPath = "home/selectMbs";
        /// <summary>
        /// This joins root and page path with one "/", so with the root above MbsPath becomes
        /// "B/7/home/selectMbs". A path starting with "/" would produce a doubled slash.
        /// </summary>
        string GetPageUrl(string path)
        {
            return _projectPageUrl + "/" + path;
        }

        public void Handle(GetMbsPageCommand command)
        {
            // The "_t" value is DateTime.Now.Ticks, counted in 100-nanosecond units of local time,
            // so two calls in different ticks give different URLs for the same page.
            command.ReturnUrl = GetPageUrl(MbsPath).AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        const string UnitProjectsPath = "home/selectUnitProjects";
        public void Handle(GetUnitProjectsPageCommand command)
        {
            command.ReturnUrl = GetPageUrl(UnitProjectsPath).AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetTablePackageDetailsPageCommand command)
        {
            // Interpolation puts the id into the path segment, so TablePackageId 15 gives
            // ".../tablePackage/details/15".
            command.ReturnUrl = GetPageUrl($"tablePackage/details/{command.TablePackageId}").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetTablePackageEditPageCommand command)
        {
            command.ReturnUrl = GetPageUrl($"tablePackage/edit/{command.TablePackageId}").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        const string CenterPath = "home/centerPage";
        public void Handle(GetCenterPageCommand command)
        {
            var returnUrl = GetPageUrl(CenterPath);
            // Only the center page can omit "_t"; when WithoutRandom is true the URL is the bare
            // path, which stays the same across calls.
            if (command.WithoutRandom == false)
            {
                returnUrl = returnUrl.AddQueryParam("_t", System.DateTime.Now.Ticks);
            }

            command.ReturnUrl = returnUrl;
        }

        public void Handle(GetInfoAttachmentPageCommand command)
        {
            command.ReturnUrl = GetPageUrl($"info/attachment/{command.InfoId}").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetInfoResultAttachmentPageCommand command)
        {
            command.ReturnUrl = GetPageUrl($"info/resultattachment/{command.InfoId}").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetInfoDetailsPageCommand command)
        {
            command.ReturnUrl = GetPageUrl($"info/details/{command.InfoId}").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetCopyPackagePageCommand command)
        {
            // These package pages take nothing from the command, so the URL depends only on the
            // project root and the current time.
            command.ReturnUrl = GetPageUrl($"tablePackage/CopyPackage").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetProjectPackagePageCommand command)
        {
            command.ReturnUrl = GetPageUrl($"tablePackage/ProjectPackage").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetTemplatePackagePageCommand command)
        {
            command.ReturnUrl = GetPageUrl($"tablePackage/TemplatePackage").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetPackage4EnterprisePageCommand command)
        {
            command.ReturnUrl = GetPageUrl($"tablePackage/OrgPackageIndexByStation").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetPackageSelectorPageCommand command)
        {
            command.ReturnUrl = GetPageUrl($"tbPackage/Selctor").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetTableProjectSelectorPageCommand command)
        {
            command.ReturnUrl = GetPageUrl("home/TableProjectSelector").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetRemarkPageCommand command)
        {
            command.ReturnUrl = GetPageUrl($"home/EditNodeRemark/{command.NodeId}").AddQueryParam("_t", System.DateTime.Now.Ticks);
        }

        public void Handle(GetInfoSubmitPageCommand command)
        {
            // Each id is turned into its text with ToString and the results are joined with
            // commas: ids 3 and 9 give "3,9", and an empty list gives an empty string.
            var infoIdsStr = string.Join(",", command.InfoIds.Mapping(new XFunc<string, long>(m => m.ToString())).ToArray());
            // Query parameters are appended in the order ids, withSign, then _t, and withSign
            // carries the text form of Sign.
            command.ReturnUrl = GetPageUrl($"InfoSubmition/Submit").AddQueryParam("ids", infoIdsStr).AddQueryParam("withSign", command.Sign.ToString()).AddQueryParam("_t", System.DateTime.Now.Ticks);
        }
    }
}
