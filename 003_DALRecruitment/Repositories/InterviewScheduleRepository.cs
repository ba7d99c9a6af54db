/*
 * Reads interview schedules for a job applying stage and stages changes to them through the
 * injected context. Saving a list replaces all schedules of its stage: the old rows are queued for
 * delete and the new ones for insert. Marking a schedule selected flags the whole row modified.
 * None of these write until the context saves. Dispose disposes the shared context and clears the
 * field.
 */
using DAL.Recruitment.ApplicationContext;
using DAL.Recruitment.Entities;
using DAL.Recruitment.IRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.Repositories
{
    internal partial class InterviewScheduleRepository : IInterviewScheduleRepository
    {
        private RecruitmentContext _context;

        public InterviewScheduleRepository(RecruitmentContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;

            if (_context == null) return;

            _context.Dispose();
            _context = null;
        }
        public List<InterviewSchedule> GetInterviewSchedule(int jobApplyingStageCode)
        {
          return  _context.InterviewSchedules.Where(p => p.JobApplyingStageCode == jobApplyingStageCode).ToList();
        }
        public InterviewSchedule? GetInterviewScheduleById(int id)
        {
            return _context.InterviewSchedules.Where(p => p.InterviewScheduleCode == id).FirstOrDefault();
        }
        public void UpdateScheduleSelected(int id)
        {
             // Loads the schedule by its code before flipping the flag.
             var interviewSchedule = _context.InterviewSchedules.Where(p => p.InterviewScheduleCode == id).FirstOrDefault();
            interviewSchedule.IsSelected = true;
            // Setting the state to Modified marks every column for update, not only IsSelected.
            _context.Entry(interviewSchedule).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
        }
        public void SaveInterviewSchedule(List<InterviewSchedule> listInterviewSchedule)
        {
            // The stage code comes from the first item, and the whole replacement is done for that
            // one stage.
            var jobApplyingStageCode = listInterviewSchedule.FirstOrDefault().JobApplyingStageCode;
            var oldInterviewSchedules = _context.InterviewSchedules.Where(p => p.JobApplyingStageCode == jobApplyingStageCode).ToList();
            // Removing before adding means the stage ends with exactly the given list once saved.
            // For example, three old rows and two new ones give three deletes and two inserts.
            _context.InterviewSchedules.RemoveRange(oldInterviewSchedules);
            _context.InterviewSchedules.AddRange(listInterviewSchedule);
        }
    }
}
