global using ApplicationContext = DAL.Recruitment.ApplicationContext;
