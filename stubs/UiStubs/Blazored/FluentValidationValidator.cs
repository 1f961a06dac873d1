// Stand-in for Blazored.FluentValidation (not served by NuGet here): runs the FluentValidation
// validator of the form's model into the form's validation messages.
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Blazored.FluentValidation
{
    /// <summary>
    /// Validates the whole model when the form asks, and one field when it changes, with the
    /// IValidator of the model's type from DI.
    /// </summary>
    public class FluentValidationValidator : ComponentBase, IDisposable
    {
        [CascadingParameter] private EditContext EditContext { get; set; }
        [Inject] private IServiceProvider Services { get; set; }
        private EditContext _attached;
        private ValidationMessageStore _messages;

        protected override void OnParametersSet()
        {
            if (_attached == EditContext) return;
            Dispose();
            _attached = EditContext;
            _messages = new ValidationMessageStore(EditContext);
            EditContext.OnValidationRequested += ValidateModel;
            EditContext.OnFieldChanged += ValidateField;
        }

        private IEnumerable<ValidationFailure> Failures()
        {
            var model = _attached.Model;
            var validator = (IValidator) Services.GetService(typeof(IValidator<>).MakeGenericType(model.GetType()));
            return validator?.Validate(new ValidationContext<object>(model)).Errors ?? new List<ValidationFailure>();
        }

        private void ValidateModel(object sender, ValidationRequestedEventArgs e)
        {
            _messages.Clear();
            foreach (var failure in Failures())
                _messages.Add(_attached.Field(failure.PropertyName), failure.ErrorMessage);
            _attached.NotifyValidationStateChanged();
        }

        private void ValidateField(object sender, FieldChangedEventArgs e)
        {
            _messages.Clear(e.FieldIdentifier);
            _messages.Add(e.FieldIdentifier, Failures().Where(f => f.PropertyName == e.FieldIdentifier.FieldName)
                .Select(f => f.ErrorMessage));
            _attached.NotifyValidationStateChanged();
        }

        public void Dispose()
        {
            if (_attached == null) return;
            _attached.OnValidationRequested -= ValidateModel;
            _attached.OnFieldChanged -= ValidateField;
        }
    }
}
