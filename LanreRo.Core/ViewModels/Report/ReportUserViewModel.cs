/*
 * Lets the user choose a report template and then a user before opening ReportViewModel.
 * LoadUsersCommand fetches users and templates, upper-cases user names and stores every user. It
 * keeps only templates whose author role matches the current user's role. Setting Templates
 * prepends an empty-Id placeholder and selects the first real template. That selection rebuilds
 * Users from AllUsers, filtered by the template's user roles, and setting Users prepends a blank
 * user and selects it. NextCommand validates the choices, stores the selected user in Session and
 * navigates.
 */
using System.Collections.Generic;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.Security.Contract;
using LanreRo.Core.Security.Contract.Dto;
using LanreRo.Core.ViewModels.Common;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using System.Linq;
using Calnetro.Core.CommonBusiness;
using System;
using Calnetro.Core.ExceptionHandling;
using Calnetro.Core.Messages;

namespace LanreRo.Core.ViewModels.Report
{
    public class ReportUserViewModel : BaseViewModel
    {
        List<UserDto> _allUsers = new List<UserDto>();
        ICalnetroPrompt Prompt { get; set; }
        ISecurityDelegate SecurityDelegate { get; set; }
        public ReportUserViewModel(ISecurityDelegate securityDelegate
            , ICalnetroPrompt prompt)
        {
            SecurityDelegate = securityDelegate;
            Prompt = prompt;
        }
        public void Init()
        {
        }
        public List<UserDto> AllUsers
        {
            get { return _allUsers; }
            set
            {
                _allUsers = value;
                RaisePropertyChanged(() => AllUsers);
            }
        }

        List<UserDto> _users = new List<UserDto>();
        public List<UserDto> Users
        {
            get { return _users; }
            set
            {
                _users = value;
                // Inserts into the assigned list itself, so each assignment adds one blank UserDto
                // at index 0. That blank entry becomes the selection, so the user must actively
                // pick someone.
                _users.Insert(0, new UserDto());
                SelectedUser = Users.First();
                RaisePropertyChanged(() => Users);
            }
        }
        UserDto _selectedUser;
        public UserDto SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                _selectedUser = value;
                RaisePropertyChanged(() => Users);
                RaisePropertyChanged(() => SelectedUser);
            }
        }


        List<ReportTemplateRoleDto> _templates = new List<ReportTemplateRoleDto>();
        public List<ReportTemplateRoleDto> Templates
        {
            get { return _templates; }
            set
            {
                _templates = value;
                // The Guid.Empty entry is a placeholder row at the top of the template list.
                // NextCommand treats it the same as having no selection.
                _templates.Insert(0, new ReportTemplateRoleDto() { Id = Guid.Empty});
                RaisePropertyChanged(() => Templates);
                // If the placeholder is the only entry, no template is selected and
                // SelectedTemplate keeps whatever it held before.
                if (_templates.Any(x => x.Id != Guid.Empty))
                {
                    SelectedTemplate = _templates.First(x => x.Id != Guid.Empty);
                }

            }
        }
        ReportTemplateRoleDto _selectedTemplate;
        public ReportTemplateRoleDto SelectedTemplate
        {
            get { return _selectedTemplate; }
            set
            {
                _selectedTemplate = value;
                // The empty row has no user roles, so it lists no users.
                var userRoleIds = _selectedTemplate?.UserRoles?.Select(x => x.Id).ToList() ?? new List<Guid>();
                // Example: the template's roles are {A}, and AllUsers holds u1 with role A, u2
                // with role B and u3 with no role. Users becomes [blank, u1]. Users without a
                // RoleId are never listed.
                Users = AllUsers.Where(x=>
                {
                    if (_selectedTemplate != null)
                    {
                        if (x.RoleId.HasValue)
                        {
                            return userRoleIds.Contains(x.RoleId.Value);
                        }
                    }
                    return false;
                }).ToList();
                RaisePropertyChanged(() => SelectedTemplate);
            }
        }

        MvxCommand _nextCommand;
        public ICommand NextCommand
        {
            get
            {
                _nextCommand = _nextCommand ?? new MvxCommand(DoNextCommand);
                return _nextCommand;
            }
        }
            
        public void DoNextCommand()
        {
            // Rejects both a missing selection and the Guid.Empty placeholder row.
            if (SelectedTemplate == null || SelectedTemplate.Id == Guid.Empty)
            {
                Prompt.Alert("Please Select a Template", null, "Validation Error", "OK");
                return;
            }
            // A real user is required only for templates of type Report. Other template types
            // continue even when the blank placeholder user is selected.
            if (SelectedTemplate.Template.Type == TemplateType.Report)
            {
                if (SelectedUser == null || SelectedUser.Id == Guid.Empty)
                {
                    Prompt.Alert("Please Select a User", null, "Validation Error", "OK");
                    return;
                }
            }
            // Stored under SelectedUserKey before navigation. For non-Report templates, this value
            // can be the blank placeholder user.
            Session.Add(SelectedUserKey, SelectedUser);
            // The empty id and the template's own Id are passed as the navigation parameters.
            ShowViewModel<ReportViewModel>(new { id = "", templateId = SelectedTemplate.Template.Id });
        }

        MvxCommand _loadUsersCommand;
        public ICommand LoadUsersCommand
        {
            get
            {
                _loadUsersCommand = _loadUsersCommand ?? new MvxCommand(DoLoadUsersCommand);
                return _loadUsersCommand;
            }
        }
        public async void DoLoadUsersCommand()
        {
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = true });
            try
            {
                UserSearchResultDto result = await SecurityDelegate.UserList(CurrentUserTenant, CurrentUser);
                foreach (var user in result.Users)
                {
                    // Names are upper-cased in place on the returned DTOs before they are stored.
                    user.Name = user.Name.ToUpper();
                }
                // Must be assigned before Templates. Setting Templates selects a template, and
                // that selection filters AllUsers, so the reverse order would filter the previous
                // user list.
                AllUsers = result.Users;

                // Keeps only the templates whose author role equals the current user's RoleId. The
                // Templates setter then adds the placeholder and picks the first real template.
                Templates = result.Templates.Where(x => x.AuthorRole.Id == CurrentUser.RoleId).ToList();

            }
            catch (Exception ex)
            {
                ExceptionHandler.HandleException(ex);
            }
            Messenger.Publish(new BackgroundActivityMessage(this) { IsActive = false });
        }

    }
}
