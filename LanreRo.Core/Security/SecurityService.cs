/*
 * Maps between UserDto objects and stored User rows through IUserDao. Each row keeps the full DTO
 * as JSON in Value and copies key fields into columns used for querying. Reads deserialize that
 * JSON, so callers get the DTO as it was last stored, not one rebuilt from the columns.
 */
using LanreRo.Core.Cache.Contract.Dto;
using LanreRo.Core.Security.Contract;
using LanreRo.Core.Security.Contract.Dto;
using LanreRo.Core.Security.Dao.Contract;
using LanreRo.Core.Security.Dao.Contract.DataObject;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Calnetro.Core.Core.Cross.Db;

namespace LanreRo.Core.Security
{
    public class SecurityService: ISecurityService
    {
        public IUserDao UserDao
        { get; set; }

        public SecurityService(IUserDao userDao)
        {
            this.UserDao = userDao;
        }

        public List<UserDto> Search(Guid tenantId, UserDto parent)
        {
            List<UserDto> users = new List<UserDto>();
            using (DBTransactionScope scope = new DBTransactionScope())
            {
                List<User> usersDb = this.UserDao.SearchUsers(tenantId, parent);
                foreach (User user in usersDb)
                {
                    // Only Value is read, so column fields such as Status are not copied back into
                    // the DTO.
                    UserDto dto = JsonConvert.DeserializeObject<UserDto>(user.Value);
                    users.Add(dto);
                }

                scope.Complete();
                return users;
            }
        }

        /// <summary>
        /// When both an id and a username are given, a username match replaces the id result. With
        /// neither, null is returned.
        /// </summary>
        public UserDto GetUser(Guid? id = null, String username = null)
        {
            UserDto userDto = null;
            using (DBTransactionScope scope = new DBTransactionScope())
            {
                if (id != null)
                {
                    User userDb = this.UserDao.Find(id.ToString());
                    if (userDb != null)
                    {
                        userDto = JsonConvert.DeserializeObject<UserDto>(userDb.Value);
                    }
                }

                if (!String.IsNullOrEmpty(username))
                {
                    List<User> usersDb = this.UserDao.Search(null, null, username);
                    if (usersDb.Count > 0)
                    {
                        // Takes the first match, and Search compares usernames case-insensitively.
                        userDto = JsonConvert.DeserializeObject<UserDto>(usersDb[0].Value);
                    }
                }
            }
            return userDto;
        }

        public bool StoreUser(UserDto dto, SynchronizationStatus status = SynchronizationStatus.NotSynchronized)
        {
            using (DBTransactionScope scope = new DBTransactionScope())
            {
                // An empty Id gets a new Guid, written onto the caller's dto before serializing so
                // that the JSON and the Id column agree.
                if (dto.Id == Guid.Empty)
                {
                    dto.Id = Guid.NewGuid();
                }
                // Status holds the sync state passed in, ParentId stays null for a user without a
                // parent, and Value keeps the whole DTO as JSON for later reads.
                User user = new User
                {
                    Id = dto.Id.ToString(),
                    Name = dto.Name,
                    Email = dto.Email,
                    Username = dto.Username,
                    Password = dto.Password,
                    Status = (int)status,
                    ParentId = dto.Parent == null ? null : dto.Parent.Id.ToString(),
                    Role = (int)dto.Role,
                    RoleId = dto.RoleId.ToString(),
                    Value = JsonConvert.SerializeObject(dto)
                };
                UserDao.Save(user);
                scope.Complete();
            }

            // Always returns true when the method completes.
            return true;
        }

        public bool IsUserInRole(LanreRoScreen screen)
        {
            return true;
        }

        public IList<string> GetAvailableScreens()
        {
            List<string> res = new List<string>();
            // Walks every LanreRoScreen value and collects the names that pass IsUserInRole.
            foreach (LanreRoScreen screen in Enum.GetValues(typeof(LanreRoScreen)))
            {
                if (IsUserInRole(screen))
                {
                    res.Add(screen.ToString());
                }
            }

            return res;
        }

        public bool RemoveAll()
        {
            using (DBTransactionScope scope = new DBTransactionScope())
            {
                // Clears all stored users through UserDao.Delete.
                UserDao.Delete();
                scope.Complete();
                return true;
            }
        }

    }
}
