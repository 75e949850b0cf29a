/*
 * Runs ahead of MediatR request handlers. Every injected FluentValidation validator for the
 * request type checks the request, and all their errors are gathered. Any error stops the request
 * with a ValidationException; otherwise the next step runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using FluentValidation.Results;
using MediatR;

namespace Obbenix.Core.Server.Infrastructure
{
    public class ValidationPipelineBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse>
    {
        private readonly List<IValidator<TRequest>> _validators;

        public ValidationPipelineBehavior(IEnumerable<IValidator<TRequest>> validators)
        {
            // The validators are copied to a list once here, so each Handle call reuses the same
            // set.
            _validators = validators.ToList();
        }

        public async Task<TResponse> Handle( TRequest request, CancellationToken cancellationToken, RequestHandlerDelegate<TResponse> next)
        {
            var context = new ValidationContext<TRequest>(request);
            // Every validator runs before anything is thrown, so the exception carries all
            // failures at once rather than only the first.
            var failures = _validators
                .Select(v => v.Validate(context))
                .SelectMany(result => result.Errors)
                .Where(f => f != null)
                .ToList();
            // With no validators, or none reporting errors, the count is 0 and next() runs. Two
            // validators reporting two errors and none give a count of 2 and throw.
            if (failures.Count != 0)
            {
                throw new ValidationException(failures);
            }
            return await next();
        }
    }
}
