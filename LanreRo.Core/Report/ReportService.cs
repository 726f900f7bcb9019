/*
 * Stores reports, report templates and template roles as JSON text in their SQLite tables and
 * turns them back into DTOs. Writes build a data object from a DTO, giving it a new GUID if it has
 * none. Reports and templates are also tagged with a synchronization status, and each object is
 * saved through the matching DAO inside a DBTransactionScope. Reads deserialize each stored Value.
 * GetReportsToBeSynchronized picks reports still marked NotSynchronized, and RemoveAll clears all
 * three tables together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.Cache.Contract.Dto;
using LanreRo.Core.Report.Dao.Contract;
using LanreRo.Core.Report.Dao.Contract.DataObject;
using Newtonsoft.Json;
using Calnetro.Core.Core.Cross.Db;

namespace LanreRo.Core.Report
    {
    public class ReportService : IReportService
        {
        private IReportDao ReportDao { get; set; }
        private IReportTemplateDao ReportTemplateDao { get; set; }
        private ITemplateRoleDao TemplateRoleDao { get; set; }

        /// <summary>
        /// The three DAOs are kept for the service's lifetime and shared by all methods.
        /// </summary>
        public ReportService(IReportDao reportDao, IReportTemplateDao reportTemplateDao, ITemplateRoleDao templateRoleDao)
            {
            ReportDao = reportDao;
            ReportTemplateDao = reportTemplateDao;
            TemplateRoleDao = templateRoleDao;
            }

        /// <summary>
        /// Deserializes every stored report in the order the table returns them; a row whose Value
        /// is not valid JSON for the DTO makes the whole call throw.
        /// </summary>
        public List<ReportCompleteDto> Search()
            {
            var reports = new List<ReportCompleteDto>();

            using (var tr = new DBTransactionScope())
                {
                var resultsDao = ReportDao.Search();
                foreach (var item in resultsDao)
                    {
                    var report = JsonConvert.DeserializeObject<ReportCompleteDto>(item.Value);
                    reports.Add(report);
                    }
                tr.Complete();
                }

            return reports;
            }

        /// <summary>
        /// Same pattern as Search, for templates; the Label column is not read, since the JSON
        /// already holds the DTO's Label.
        /// </summary>
        public List<ReportTemplateDto> SearchTemplates()
            {
            var reportTemplates = new List<ReportTemplateDto>();

            using (var tr = new DBTransactionScope())
                {
                var resultsDao = ReportTemplateDao.Search();
                foreach (var item in resultsDao)
                    {
                    var template = JsonConvert.DeserializeObject<ReportTemplateDto>(item.Value);
                    reportTemplates.Add(template);
                    }
                tr.Complete();
                }

            return reportTemplates;
            }

        public List<ReportTemplateRoleDto> SearchTemplateRoles()
            {
            var templateRoles = new List<ReportTemplateRoleDto>();

            using (var tr = new DBTransactionScope())
                {
                var resultsDao = TemplateRoleDao.Search();
                foreach (var item in resultsDao)
                    {
                    var templateRole = JsonConvert.DeserializeObject<ReportTemplateRoleDto>(item.Value);
                    templateRoles.Add(templateRole);
                    }
                tr.Complete();
                }

            return templateRoles;

            }

        /// <summary>
        /// Looks the row up by the GUID's text form, which matches how Store writes the key, and
        /// returns null when no such report exists.
        /// </summary>
        public ReportCompleteDto Get(Guid id)
            {
            ReportCompleteDto dto = null;

            using (var tr = new DBTransactionScope())
                {
                Dao.Contract.DataObject.Report report = ReportDao.Find(id.ToString());
                if (report != null)
                    {
                    dto = JsonConvert.DeserializeObject<ReportCompleteDto>(report.Value);
                    }
                }

            return dto;
            }

        /// <summary>
        /// Same lookup as Get, for templates; returns null when the template is absent.
        /// </summary>
        public ReportTemplateDto GetTemplate(Guid id)
            {
            ReportTemplateDto dto = null;

            using (var tr = new DBTransactionScope())
                {
                ReportTemplate template = ReportTemplateDao.Find(id.ToString());
                if (template != null)
                    {
                    dto = JsonConvert.DeserializeObject<ReportTemplateDto>(template.Value);
                    }
                }

            return dto;
            }

        /// <summary>
        /// The dto itself receives the new Id when it has none, so the caller can see the key it
        /// was stored under, and the stored JSON includes that Id. Status defaults to
        /// NotSynchronized, which puts the report in GetReportsToBeSynchronized. Returns true
        /// whenever no exception is thrown.
        /// </summary>
        public bool Store(ReportCompleteDto dto, SynchronizationStatus status = SynchronizationStatus.NotSynchronized)
            {
            using (var tr = new DBTransactionScope())
                {

                var report = new Dao.Contract.DataObject.Report();

                if (dto.Id == Guid.Empty)
                    {
                    dto.Id = Guid.NewGuid();
                    }
                report.ObjectId = dto.Id;
                report.Status = (int)status;
                // ReferenceLoopHandling.Ignore drops properties that would loop back to an object
                // already being written, instead of throwing.
                report.Value = JsonConvert.SerializeObject(dto, Formatting.None, new JsonSerializerSettings { Formatting = Formatting.None, ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

                ReportDao.Save(report);
                tr.Complete();

                }

            return true;
            }

        /// <summary>
        /// Works like Store, but also copies Label into its own column beside the JSON.
        /// </summary>
        public bool StoreTemplate(ReportTemplateDto dto, SynchronizationStatus status = SynchronizationStatus.NotSynchronized)
            {
            using (var tr = new DBTransactionScope())
                {

                var template = new ReportTemplate();

                if (dto.Id == Guid.Empty)
                    {
                    dto.Id = Guid.NewGuid();
                    }
                template.ObjectId = dto.Id;
                template.Status = (int)status;
                template.Label = dto.Label;
                template.Value = JsonConvert.SerializeObject(dto, Formatting.None, new JsonSerializerSettings{Formatting = Formatting.None, ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

                ReportTemplateDao.Save(template);
                tr.Complete();

                }

            return true;
            }

        /// <summary>
        /// Template roles carry no status; only the Id and the JSON are written.
        /// </summary>
        public bool StoreTemplateRoles(ReportTemplateRoleDto dto)
            {
            using (var tr = new DBTransactionScope())
                {

                var templateRole = new TemplateRole();

                if (dto.Id == Guid.Empty)
                    {
                    dto.Id = Guid.NewGuid();
                    }
                templateRole.ObjectId = dto.Id;
                templateRole.Value = JsonConvert.SerializeObject(dto, Formatting.None, new JsonSerializerSettings { Formatting = Formatting.None, ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

                TemplateRoleDao.Save(templateRole);
                tr.Complete();

                }

            return true;
            }

        public IList<ReportCompleteDto> GetReportsToBeSynchronized()
            {
            using (var tr = new DBTransactionScope())
                {
                // NotSynchronized is what Store writes for reports still to be sent.
                var reports = ReportDao.ListOrdersByStatus((int)SynchronizationStatus.NotSynchronized);

                // A null result from the DAO yields an empty list instead of an exception.
                if (reports != null)
                    {
                    // Each stored Value is deserialized back into the DTO that Store serialized.
                    return reports.Select(x => JsonConvert.DeserializeObject<ReportCompleteDto>(x.Value)).ToList();
                    }
                }

            return new List<ReportCompleteDto>();
            }

        /// <summary>
        /// Deletes by the stored text key only after Find confirms the row exists, and returns true
        /// even when no report had this id.
        /// </summary>
        public bool Remove(Guid id)
            {
            using (var tr = new DBTransactionScope())
                {

                var report = ReportDao.Find(id.ToString());

                if (report != null)
                    {
                    ReportDao.Delete(report.Id);
                    }

                tr.Complete();
                return true;
                }
            }

        /// <summary>
        /// Empties the report, template and role tables in one transaction scope, in that order.
        /// </summary>
        public bool RemoveAll()
            {
            using (var tr = new DBTransactionScope())
                {
                ReportDao.Delete();
                ReportTemplateDao.Delete();
                TemplateRoleDao.Delete();
                tr.Complete();
                return true;
                }
            }

        }
    }
