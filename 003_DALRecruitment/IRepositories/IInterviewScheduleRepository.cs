/*
 * Declares interview scheduling: a composable query of candidates for scheduling, a batch save of
 * schedules, lookups by applying-stage code or by schedule id, and marking one schedule as
 * selected.
 */
using DAL.Recruitment.Entities;
using DAL.Recruitment.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Recruitment.IRepositories
{
    public interface IInterviewScheduleRepository:IDisposable
    {
        IQueryable<CandidateApplyingStagesModel> GetCandidatesForInterviewSchedule(CandidateApplyingStagesSearchDto search);
        void SaveInterviewSchedule(List<InterviewSchedule> listInterviewSchedule);
        List<InterviewSchedule> GetInterviewSchedule(int jobApplyingStageCode);
        InterviewSchedule GetInterviewScheduleById(int id);
        void UpdateScheduleSelected(int id);
    }
}
