using System;
using System.Collections.Generic;

namespace A
{
    // As Q, in the DirSync store (V).
    internal sealed partial class ContactApplicationData
    {
        internal string bc { get => this.Anniversary; set => this.Anniversary = value; }
        internal string bd { get => this.Birthday; set => this.Birthday = value; }
        internal R be { get => this.Categories; set => this.Categories = value; }
        internal S bf { get => this.Children; set => this.Children = value; }
        internal T bg { get => this.Body; set => this.Body = value; }
        internal string D { get => this.AssistantName; set => this.AssistantName = value; }
        internal string E { get => this.AssistantPhoneNumber; set => this.AssistantPhoneNumber = value; }
        internal string F { get => this.Business2PhoneNumber; set => this.Business2PhoneNumber = value; }
        internal string G { get => this.BusinessAddressCity; set => this.BusinessAddressCity = value; }
        internal string H { get => this.BusinessPhoneNumber; set => this.BusinessPhoneNumber = value; }
        internal string I { get => this.WebPage; set => this.WebPage = value; }
        internal string J { get => this.BusinessAddressCountry; set => this.BusinessAddressCountry = value; }
        internal string K { get => this.Department; set => this.Department = value; }
        internal string L { get => this.Email1Address; set => this.Email1Address = value; }
        internal string M { get => this.Email2Address; set => this.Email2Address = value; }
        internal string N { get => this.Email3Address; set => this.Email3Address = value; }
        internal string O { get => this.BusinessFaxNumber; set => this.BusinessFaxNumber = value; }
        internal string P { get => this.FileAs; set => this.FileAs = value; }
        internal string bh { get => this.Alias; set => this.Alias = value; }
        internal string R { get => this.FirstName; set => this.FirstName = value; }
        internal string S { get => this.MiddleName; set => this.MiddleName = value; }
        internal string T { get => this.HomeAddressCity; set => this.HomeAddressCity = value; }
        internal string U { get => this.HomeAddressCountry; set => this.HomeAddressCountry = value; }
        internal string V { get => this.HomeFaxNumber; set => this.HomeFaxNumber = value; }
        internal string W { get => this.HomePhoneNumber; set => this.HomePhoneNumber = value; }
        internal string X { get => this.Home2PhoneNumber; set => this.Home2PhoneNumber = value; }
        internal string Y { get => this.HomeAddressPostalCode; set => this.HomeAddressPostalCode = value; }
        internal string Z { get => this.HomeAddressState; set => this.HomeAddressState = value; }
        internal string AB { get => this.HomeAddressStreet; set => this.HomeAddressStreet = value; }
        internal string BB { get => this.MobilePhoneNumber; set => this.MobilePhoneNumber = value; }
        internal string CB { get => this.Suffix; set => this.Suffix = value; }
        internal string EB { get => this.CompanyName; set => this.CompanyName = value; }
        internal string FB { get => this.OtherAddressCity; set => this.OtherAddressCity = value; }
        internal string GB { get => this.OtherAddressCountry; set => this.OtherAddressCountry = value; }
        internal string HB { get => this.CarPhoneNumber; set => this.CarPhoneNumber = value; }
        internal string IB { get => this.OtherAddressPostalCode; set => this.OtherAddressPostalCode = value; }
        internal string JB { get => this.OtherAddressState; set => this.OtherAddressState = value; }
        internal string KB { get => this.OtherAddressStreet; set => this.OtherAddressStreet = value; }
        internal string LB { get => this.PagerNumber; set => this.PagerNumber = value; }
        internal string MB { get => this.Title; set => this.Title = value; }
        internal string NB { get => this.BusinessAddressPostalCode; set => this.BusinessAddressPostalCode = value; }
        internal string OB { get => this.LastName; set => this.LastName = value; }
        internal string PB { get => this.Spouse; set => this.Spouse = value; }
        internal string QB { get => this.BusinessAddressState; set => this.BusinessAddressState = value; }
        internal string RB { get => this.BusinessAddressStreet; set => this.BusinessAddressStreet = value; }
        internal string SB { get => this.JobTitle; set => this.JobTitle = value; }
        internal string TB { get => this.YomiFirstName; set => this.YomiFirstName = value; }
        internal string UB { get => this.YomiLastName; set => this.YomiLastName = value; }
        internal string VB { get => this.YomiCompanyName; set => this.YomiCompanyName = value; }
        internal string WB { get => this.OfficeLocation; set => this.OfficeLocation = value; }
        internal string XB { get => this.RadioPhoneNumber; set => this.RadioPhoneNumber = value; }
        internal string YB { get => this.Picture; set => this.Picture = value; }
        internal string ZB { get => this.CustomerId; set => this.CustomerId = value; }
        internal string AC { get => this.GovernmentId; set => this.GovernmentId = value; }
        internal string BC { get => this.IMAddress; set => this.IMAddress = value; }
        internal string DC { get => this.IMAddress2; set => this.IMAddress2 = value; }
        internal string EC { get => this.IMAddress3; set => this.IMAddress3 = value; }
        internal string FC { get => this.ManagerName; set => this.ManagerName = value; }
        internal string GC { get => this.CompanyMainPhone; set => this.CompanyMainPhone = value; }
        internal string HC { get => this.AccountName; set => this.AccountName = value; }
        internal string IC { get => this.NickName; set => this.NickName = value; }
        internal string JC { get => this.MMS; set => this.MMS = value; }
        internal uint? bi { get => this.NativeBodyType; set => this.NativeBodyType = value; }
    }

    // As the categories of Q.
    internal sealed partial class R
    {
        internal List<string> bp { get => this.Categories; set => this.Categories = value; }
    }

    // As the children of Q.
    internal sealed partial class S
    {
        internal List<string> bq { get => this.Children; set => this.Children = value; }
    }

    // As the body of Q, and as Z in the revision store.
    internal sealed partial class T
    {
        internal uint? br { get => this.Type; set => this.Type = value; }
        internal uint? C { get => this.EstimatedDataSize; set => this.EstimatedDataSize = value; }
        internal bool? bs { get => this.Truncated; set => this.Truncated = value; }
        internal string bt { get => this.Data; set => this.Data = value; }
        internal uint? D { get => this.Part; set => this.Part = value; }
        internal string bu { get => this.Preview; set => this.Preview = value; }
        internal uint? cq { get => this.Type; set => this.Type = value; }
        internal bool? cr { get => this.Truncated; set => this.Truncated = value; }
        internal string cs { get => this.Data; set => this.Data = value; }
        internal string ct { get => this.Preview; set => this.Preview = value; }
    }

    // As GB, in the revision store.
    internal sealed partial class SrsItem
    {
        internal AB df { get => this.field1031; set => this.field1031 = value; }
        internal Byte? dg { get => this.field1045; set => this.field1045 = value; }
        internal String dh { get => this.field1046; set => this.field1046 = value; }
        internal String C { get => this.field1042; set => this.field1042 = value; }
        internal Z di { get => this.field4362; set => this.field4362 = value; }
        internal String D { get => this.field1047; set => this.field1047 = value; }
        internal CB dj { get => this.field1038; set => this.field1038 = value; }
        internal Byte? dk { get => this.field1061; set => this.field1061 = value; }
        internal Byte? dl { get => this.field1037; set => this.field1037 = value; }
        internal Byte? E { get => this.field1030; set => this.field1030 = value; }
        internal UInt32? dm { get => this.field1060; set => this.field1060 = value; }
        internal String dn { get => this.field1041; set => this.field1041 = value; }
        internal Byte? F { get => this.field1048; set => this.field1048 = value; }
        internal String dp { get => this.field1077; set => this.field1077 = value; }
        internal Byte? G { get => this.field1078; set => this.field1078 = value; }
        internal String dq { get => this.field1063; set => this.field1063 = value; }
        internal String H { get => this.field1062; set => this.field1062 = value; }
        internal SrsItemDetails dr { get => this.field4384; set => this.field4384 = value; }
        internal String I { get => this.field4397; set => this.field4397 = value; }
    }

    // As HB, in the revision store.
    internal sealed partial class SrsItemDetails
    {
        internal String ds { get => this.field4393; set => this.field4393 = value; }
        internal String C { get => this.field4394; set => this.field4394 = value; }
        internal String D { get => this.field4395; set => this.field4395 = value; }
        internal String E { get => this.field4385; set => this.field4385 = value; }
        internal String F { get => this.field4387; set => this.field4387 = value; }
        internal String G { get => this.field4389; set => this.field4389 = value; }
        internal String H { get => this.field4368; set => this.field4368 = value; }
        internal String I { get => this.field4391; set => this.field4391 = value; }
        internal String J { get => this.field4396; set => this.field4396 = value; }
        internal String K { get => this.field4392; set => this.field4392 = value; }
        internal String L { get => this.field4390; set => this.field4390 = value; }
        internal String M { get => this.field4388; set => this.field4388 = value; }
        internal String N { get => this.field4386; set => this.field4386 = value; }
    }

    // As AB, in the revision store.
    internal sealed partial class TaggedItemList
    {
        internal List<BB> cu { get => this.Items; set => this.Items = value; }
    }

    // As CB, in the revision store.
    internal sealed partial class CalendarCategories
    {
        internal List<string> cy { get => this.Items; set => this.Items = value; }
    }

    // As BB, in the summary store.
    internal sealed partial class CalendarAttendee
    {
        internal string cv { get => this.Email; set => this.Email = value; }
        internal string C { get => this.Name; set => this.Name = value; }
        internal byte? cw { get => this.Status; set => this.Status = value; }
        internal byte? cx { get => this.Type; set => this.Type = value; }
    }

    // As M, in the folder store (Data).
    internal sealed partial class TaskRecurrence
    {
        internal byte? ar { get => this.RecurrenceType; set => this.RecurrenceType = value; }
        internal string at { get => this.Start; set => this.Start = value; }
        internal string C { get => this.Until; set => this.Until = value; }
        internal uint? au { get => this.Occurrences; set => this.Occurrences = value; }
        internal uint? av { get => this.Interval; set => this.Interval = value; }
        internal byte? aw { get => this.DayOfWeek; set => this.DayOfWeek = value; }
        internal byte? D { get => this.DayOfMonth; set => this.DayOfMonth = value; }
        internal byte? E { get => this.WeekOfMonth; set => this.WeekOfMonth = value; }
        internal byte? F { get => this.MonthOfYear; set => this.MonthOfYear = value; }
        internal byte? G { get => this.Regenerate; set => this.Regenerate = value; }
        internal byte? H { get => this.DeadOccur; set => this.DeadOccur = value; }
        internal byte? I { get => this.CalendarType; set => this.CalendarType = value; }
        internal byte? J { get => this.IsLeapMonth; set => this.IsLeapMonth = value; }
        internal byte? K { get => this.FirstDayOfWeek; set => this.FirstDayOfWeek = value; }
    }
}
