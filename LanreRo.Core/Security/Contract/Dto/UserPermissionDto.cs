/*
 * Flat set of boolean permission flags for a user, one property per permission, with no logic
 * tying them together. Each flag defaults to false, so a freshly created instance has every
 * permission false until it is set.
 */
using System;

namespace LanreRo.Core.Security.Contract.Dto
{
    public class UserPermissionDto
    {
        public Boolean ManageGroupsPermission { get; set; }

        public Boolean ManageUsersPermission { get; set; }

        public Boolean OfflineAccessPermission { get; set; }

        public Boolean DataExportPermission { get; set; }

        public Boolean ViewTemplatePermission { get; set; }

        public Boolean AncestorReportCreatePermission { get; set; }

        public Boolean ViewLoginHistoryPermission { get; set; }

        public Boolean ManageRolesPermission { get; set; }

        public Boolean ManageReportsPermission { get; set; }

        public Boolean CustomReportPermission { get; set; }

        /// <summary>
        /// A separate flag; nothing in this class makes it set or imply any other permission.
        /// </summary>
        public Boolean AdminPermission { get; set; }

        public Boolean DeleteReportPermission { get; set; }

        public Boolean EditReportPermission { get; set; }

        public Boolean GeneratePdfPermission { get; set; }

        public Boolean SendEmailPermission { get; set; }

    }
}
