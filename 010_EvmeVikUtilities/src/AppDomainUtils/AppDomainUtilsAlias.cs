// 004 and 008 call the session helpers as AppDomainUtils.ConfigAppDomain.X and
// AppDomainUtils.ApplicationData.X with only "using EvmeVik.Utilities;", as if AppDomainUtils were
// a class of EvmeVik.Utilities; here it is the namespace EvmeVik.Utilities.AppDomainUtils. This
// alias lets those calls reach the two classes without touching every calling file.
global using AppDomainUtils = EvmeVik.Utilities.AppDomainUtils;
