/*
 * Implements the grades API in memory. Settings are built in code, and the grade list is
 * deserialized from an embedded JSON array with Newtonsoft.Json. Neither method takes arguments or
 * keeps state, so calls can come in any order. Each call returns a new object graph that callers
 * may change, and both tasks are already completed when returned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static ELDANOR.Common.App;
using ELDANOR.Data.Api.API.Interfaces;
using ELDANOR.Data.Models;

namespace ELDANOR.Data.Api.API.Fakes
{
    /// <summary>
    /// Keeps no fields, so every call is independent and one instance can be shared. Every member
    /// returns a finished task, so awaiting it resumes at once.
    /// </summary>
    public class FakeGradesApi : IGradesApi
    {
        /// <summary>
        /// The list holds a single term, and the three UseColumns entries are spelled exactly as
        /// property names that appear in every GradeItem row from GetGrades. Terms and UseColumns
        /// are new lists on each call, so a caller adding to them does not change what the next
        /// call returns.
        /// </summary>
        public Task<GradeSettings> GetGradesSettings()
        {
            // fake grade settings
            return Task.FromResult(new GradeSettings
            {
                GradesViewType = GradesViewType.ALL,
                Terms = new List<GradeItemTerm>
                {
                    new GradeItemTerm
                    {
                        // The term runs from 1 January to 1 July 2018, while every sample grade
                        // has a DueDate of 30 August 2018, which is after TermEnd. Any view that
                        // filters grades by term will match none of them against this term.
                        TermStart = new DateTime(2018, 1, 1),
                        TermEnd = new DateTime(2018, 7, 1)
                    }
                },
                UseColumns = new List<string>
                {
                    "CourseDescription",
                    "GradeTypeDescription",
                    "EvaluationForm"
                }
            });
        }

        /// <summary>
        /// Six sample rows use four different grade scales: 7TRIN, BE/IB, GODK and a pass/fail
        /// value given as text. Code that parses GradeValue as a number must cope with non-numeric
        /// values such as "BE" or "G". Two rows share Course 71271 but have different descriptions,
        /// so Course alone is not a unique key.
        /// </summary>
        public Task<GradeItem[]> GetGrades()
        {
            // Deserialization runs on every call, so the array and its items are new each time.
            // All six rows share GradesAdminServersId 1, one EducationNumber, CourseLevel A and an
            // empty Evaluation, while each GradesId is a distinct string, so GradesId is the field
            // that tells rows apart. GradeValue repeats, with two rows at 12. Each GradeScale code
            // always comes with the same descriptions, so grouping by scale code gives three 7TRIN
            // rows, two BE/IB rows and one GODK row. Every row has the same DueDate, so sorting by
            // date alone gives no defined order among them.
            return Task.FromResult(JsonConvert.DeserializeObject<GradeItem[]>("[{\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"239093\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71271\",\"CourseLevel\":\"A\",\"CourseDescription\":\"Specialisering: Mennesker med sociale problemer\",\"CourseShortDescription\":\"Spec soc probl\",\"GradeValue\":\"IKKE BESTÅET\",\"GradeValueDescription\":\"Ikke bestået\",\"GradeScale\":\"BE/IB\",\"GradeScaleDescription\":\"Bestået / ikke bestået\",\"GradeScaleShortDescription\":\"Bes./ikke bes.\",\"GradeType\":\"IP\",\"GradeTypeDescription\":\"Intern prøve\",\"GradeTypeShortDescription\":\"Intern prøve\",\"Evaluation\":\"\",\"EvaluationForm\":\"RAP\",\"EvaluationFormDescription\":\"Skriftlig rapport\",\"EvaluationFormShortDescription\":\"Skr. rapport\"}, {\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"239212\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71255\",\"CourseLevel\":\"A\",\"CourseDescription\":\"Salg og Marketing\",\"CourseShortDescription\":\"SOM\",\"GradeValue\":\"12\",\"GradeValueDescription\":\"12\",\"GradeScale\":\"7TRIN\",\"GradeScaleDescription\":\"7-trinsskalaen\",\"GradeScaleShortDescription\":\"7-trinsskalaen\",\"GradeType\":\"EP\",\"GradeTypeDescription\":\"Ekstern Prøve\",\"GradeTypeShortDescription\":\"Ekstern Prøve\",\"Evaluation\":\"\",\"EvaluationForm\":\"MDT\",\"EvaluationFormDescription\":\"Mundtlig prøve\",\"EvaluationFormShortDescription\":\"Mundtlig\"}, {\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"240259\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71271\",\"CourseLevel\":\"A\",\"CourseDescription\":\"Dansk\",\"CourseShortDescription\":\"DA\",\"GradeValue\":\"BE\",\"GradeValueDescription\":\"Bestået\",\"GradeScale\":\"BE/IB\",\"GradeScaleDescription\":\"Bestået / ikke bestået\",\"GradeScaleShortDescription\":\"Bes./ikke bes.\",\"GradeType\":\"IP\",\"GradeTypeDescription\":\"Intern prøve\",\"GradeTypeShortDescription\":\"Intern prøve\",\"Evaluation\":\"\",\"EvaluationForm\":\"RAP\",\"EvaluationFormDescription\":\"Skriftlig rapport\",\"EvaluationFormShortDescription\":\"Skr. rapport\"}, {\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"241258\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71250\",\"CourseLevel\":\"A\",\"CourseDescription\":\"SalgsTeknik\",\"CourseShortDescription\":\"SaT\",\"GradeValue\":\"12\",\"GradeValueDescription\":\"12\",\"GradeScale\":\"7TRIN\",\"GradeScaleDescription\":\"7-trinsskalaen\",\"GradeScaleShortDescription\":\"7-trinsskalaen\",\"GradeType\":\"EP\",\"GradeTypeDescription\":\"Ekstern Prøve\",\"GradeTypeShortDescription\":\"Ekstern Prøve\",\"Evaluation\":\"\",\"EvaluationForm\":\"MDT\",\"EvaluationFormDescription\":\"Mundtlig prøve\",\"EvaluationFormShortDescription\":\"Mundtlig\"}, {\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"243046\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71281\",\"CourseLevel\":\"A\",\"CourseDescription\":\"Førstehjælp\",\"CourseShortDescription\":\"Førstehjælp\",\"GradeValue\":\"G\",\"GradeValueDescription\":\"Godkendt\",\"GradeScale\":\"GODK\",\"GradeScaleDescription\":\"Godkendt/ikke godkendt\",\"GradeScaleShortDescription\":\"Godkendt\",\"GradeType\":\"OVF\",\"GradeTypeDescription\":\"Øvrige vurderinger - forløb\",\"GradeTypeShortDescription\":\"Øvr.vurd.forløb\",\"Evaluation\":\"\",\"EvaluationForm\":\"GEN\",\"EvaluationFormDescription\":\"Gennmførelse\",\"EvaluationFormShortDescription\":\"Gennemførelse\"}, {\"DueDate\":\"2018-08-30T00:00:00\",\"GradesId\":\"245558\",\"GradesAdminServersId\":1,\"EducationNumber\":\"9999\",\"EducationDescription\":\"Handelsudd.\",\"EducationShortDescription\":\"HU2012\",\"Course\":\"71278\",\"CourseLevel\":\"A\",\"CourseDescription\":\"Bachelorprojekt\",\"CourseShortDescription\":\"Bachelorprojekt\",\"GradeValue\":\"10\",\"GradeValueDescription\":\"10\",\"GradeScale\":\"7TRIN\",\"GradeScaleDescription\":\"7-trinsskalaen\",\"GradeScaleShortDescription\":\"7-trinsskalaen\",\"GradeType\":\"BA\",\"GradeTypeDescription\":\"Bachelorprojekt\",\"GradeTypeShortDescription\":\"Bachelorprojekt\",\"Evaluation\":\"\",\"EvaluationForm\":\"PRO\",\"EvaluationFormDescription\":\"Produkt, fremlægning + forsvar\",\"EvaluationFormShortDescription\":\"Projektbedøm.\"}]"));
        }
    }
}
