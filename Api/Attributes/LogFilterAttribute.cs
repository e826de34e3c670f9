/*
 * Exception filter that logs each unhandled action exception's message and stack trace at error
 * level through log4net.
 */
using log4net;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Api.Attributes;

public class LogFilterAttribute : ExceptionFilterAttribute
{
    private ILog logger;

    public LogFilterAttribute()
    {
        logger = LogManager.GetLogger(typeof(LogFilterAttribute));
    }

    public override void OnException(ExceptionContext context)
    {
        logger.Error(context.Exception.Message + " - " + context.Exception.StackTrace);
    }
}
