/*
 * Maintains the catalogue of files that recruitment applicants must supply, where each record may
 * have an attachment kept in Azure storage or on local disk. A repository flag read in the
 * constructor picks the storage target once for each instance. Save and Remove commit the database
 * change through the unit of work first and only then write or delete the attachment. Each
 * attachment sits in a folder named after the record code, formatted with a configured format
 * string. GetById reads the attachment bytes back into the DTO. The list queries throw
 * CustomException with a not-found message instead of returning empty results.
 */
using AutoMapper;
using BLL.Recruitment._IAppServices;
using DAL.Recruitment;
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using Microsoft.EntityFrameworkCore;
using Models.Recruitment;
using Models.Recruitment.Resource;
using SharedKernel.BLL;
using SharedKernel.Recruitment;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using DALTATO.Exceptions;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace BLL.Recruitment.AppServices
{
    public class RecruitRequiredFilesService : IRecruitRequiredFilesService, ILogData
    {
        private const string recruitRequiredFilesDirectory = "RecruitRequiredFiles";
        /// <summary>
        /// Set only in the constructor; ReadAttachment, SaveAttachment and RemoveAttachment all
        /// branch on it, so one instance never mixes the two storage targets.
        /// </summary>
        private bool _isAzure;
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        public LogData LogData { get; set; }
        public RecruitRequiredFilesService(
            IUnitOfWork unitOfWork,
            IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _isAzure = _unitOfWork.CommonRepo.GetIsAzureWorked();
        }        
        public IList<RecruitRequiredFilesDto> GetAll()
        {
            var returnedValue = _unitOfWork.RecruitRequiredFilesRepository.GetAll();

            // A null or empty result is treated as an error rather than returned as an empty list.
            if (returnedValue == null || returnedValue.Any() == false)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            return _mapper.Map<IList<RecruitRequiredFilesDto>>(returnedValue);
        }

        public PagingResult<RecruitRequiredFilesDto> GetAllSearch(SharedKernel.Global.Dto.QuickSearchDto search)
        {
            var newQuery = _unitOfWork.RecruitRequiredFilesRepository.GetAllQueryable();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Quick search keeps records whose Arabic name, English name or description
                // contains the search text.
                newQuery = newQuery.WhereIf(search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch), p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch)||p.Description.Contains(search.SrchQuickSearch)).AsQueryable();
            }
            var returnedValue = newQuery.ToPagingResult(search.PagingRequest);
            // An empty page throws in the same way that an empty list does in GetAll.
            if (returnedValue.Items == null || returnedValue.Items.Any() == false)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);
            return _mapper.Map<PagingResult<RecruitRequiredFilesDto>>(returnedValue);
        }

        public async Task<RecruitRequiredFilesDto> GetById(int id)
        {
            var entity = _unitOfWork.RecruitRequiredFilesRepository.GetById(id);
            var RecruitRequiredFilesDto = _mapper.Map<RecruitRequiredFilesDto>(entity);
            // The attachment is read only when a file name is recorded; the null-conditional lets
            // a missing record skip the read, and the entity check on the return then throws.
            if (RecruitRequiredFilesDto?.FileName != null)
                RecruitRequiredFilesDto.Content = await ReadAttachment(RecruitRequiredFilesDto);

            return entity is null ? throw new CustomException(RecruitmentCommonRes.NotExistdata) : RecruitRequiredFilesDto;
        }

        public async Task<int> Remove(int id)
        {
            // The caller's LogData is handed to the unit of work before any change is committed.
            _unitOfWork.LogData = LogData;
            var entity = _unitOfWork.RecruitRequiredFilesRepository.GetById(id);

            if (entity is null)
                throw new CustomException(RecruitmentCommonRes.NotExistdata);

            _unitOfWork.RecruitRequiredFilesRepository.Remove(entity);

            var returnedValue = _unitOfWork.Commit();

            // The attachment is deleted only after the commit reports at least one written row, so
            // the file is kept if nothing was removed.
            if (returnedValue > 0)
            {
                await RemoveAttachment(entity);
            }
            return returnedValue;
        }
        public async Task<int> Save(RecruitRequiredFilesDto model, int id = 0)
        {
            _unitOfWork.LogData = LogData;
            // Path.GetFileName strips any directory part, so "docs/cv.pdf" is stored as "cv.pdf".
            if (model.FileName != null)
                model.FileName = Path.GetFileName(model.FileName);
            var entity = _mapper.Map<RecruitRequiredFilesDto, RecruitRequiredFiles>(model);

            // An id of 0 means insert; otherwise the key is forced to id before Edit.
            if (id == 0)
                _unitOfWork.RecruitRequiredFilesRepository.Add(entity);
            else
            {
                entity.RecruitRequiredFileCode = id;
                _unitOfWork.RecruitRequiredFilesRepository.Edit(id, entity);
            }
            var returnedValue = _unitOfWork.Commit();
            // After the commit, the key of a new record is copied back to the model, because
            // SaveAttachment builds the folder name from it.
            model.RecruitRequiredFileCode = entity.RecruitRequiredFileCode;
            // The attachment step also runs when the commit reports zero rows, for example on an
            // unchanged edit.
            if (returnedValue >= 0)
            {
                await SaveAttachment(model, entity.RecruitRequiredFileCode);
            }
            return returnedValue;
        }
        private async Task<byte[]> ReadAttachment(RecruitRequiredFilesDto document)
        {
            // Both storage helpers are built, but only the one chosen by _isAzure is used; the
            // Azure one here takes the client and branch from AppConfiguration, while
            // SaveAttachment takes them from the model.
            AzureStorageManagement azureStorageManagement = new AzureStorageManagement(AzureServicePlanEnum.Recruitment, recruitRequiredFilesDirectory, AppConfiguration.ClientCode, AppConfiguration.BranchId);
            LocalStorageManagement localStorageManagement = new LocalStorageManagement(recruitRequiredFilesDirectory);

            // The Azure read is awaited, while the local read is synchronous.
            return _isAzure ?
            await azureStorageManagement.ReadFile(document.RecruitRequiredFileCode.GetValueOrDefault().ToString(AppConfiguration.StringRecruitFileFormatCode), document.FileName) :
            localStorageManagement.ReadFile(
            AppConfiguration.RecruitmentFolderRecruitRequiredFiles,
            document.RecruitRequiredFileCode.GetValueOrDefault().ToString(AppConfiguration.StringRecruitFileFormatCode),
            document.FileName);
        }

        private async Task SaveAttachment(RecruitRequiredFilesDto model, int id = 0)
        {
            AzureStorageManagement azureStorageManagement = new AzureStorageManagement(AzureServicePlanEnum.Recruitment, recruitRequiredFilesDirectory, model.ClientCode, model.BranchId);
            LocalStorageManagement localStorageManagement = new LocalStorageManagement(recruitRequiredFilesDirectory);
            // The folder is created in every case, but a file is written only when id is non-zero
            // and content is present, so a save without content leaves any existing file
            // untouched.
            if (_isAzure)
            {
                await azureStorageManagement.CreateFolder(model.RecruitRequiredFileCode.GetValueOrDefault().ToString(AppConfiguration.StringRecruitFileFormatCode) ?? "");
                if (id != 0 && model.Content != null)
                {
                    MemoryStream stream = new MemoryStream(model.Content);
                    await azureStorageManagement.CreateFile(model.RecruitRequiredFileCode.GetValueOrDefault().ToString(AppConfiguration.StringRecruitFileFormatCode) ?? "", model.FileName, stream);
                    stream.Close();
                }
            }
            else
            {
                localStorageManagement.CreateFolder(AppConfiguration.RecruitmentFolderRecruitRequiredFiles,
                    model.RecruitRequiredFileCode.GetValueOrDefault().ToString(AppConfiguration.StringRecruitFileFormatCode));
                if (id != 0 && model.Content != null)
                {
                    MemoryStream stream = new MemoryStream(model.Content);
                    localStorageManagement.CreateFile(AppConfiguration.RecruitmentFolderRecruitRequiredFiles,
                        model.RecruitRequiredFileCode.GetValueOrDefault().ToString(AppConfiguration.StringRecruitFileFormatCode),
                        $@"{model.FileName}", stream);
                    stream.Close();
                }
            }
        }
        /// <summary>
        /// The location is rebuilt from the entity's code and stored FileName, matching the folder
        /// and file name that SaveAttachment used.
        /// </summary>
        private async Task RemoveAttachment(RecruitRequiredFiles entity)
        {
            if (_isAzure)
            {
                await new AzureStorageManagement(AzureServicePlanEnum.Recruitment, recruitRequiredFilesDirectory, AppConfiguration.ClientCode, AppConfiguration.BranchId)
                .DeleteFile(entity.RecruitRequiredFileCode.ToString(AppConfiguration.StringRecruitFileFormatCode) ?? "", entity.FileName);
            }
            else if (_isAzure == false)
            {
               new LocalStorageManagement(recruitRequiredFilesDirectory)
               .DeleteFile(AppConfiguration.RecruitmentFolderRecruitRequiredFiles, entity.RecruitRequiredFileCode.ToString(AppConfiguration.StringRecruitFileFormatCode), entity.FileName);
            }
        }
    }
}
