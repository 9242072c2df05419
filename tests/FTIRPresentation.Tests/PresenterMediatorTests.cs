/*
 * Tests how PresenterMediator delivers changes between pages. A page that raises a change must not
 * hear it back. A repeated value must not be sent again. Nothing is delivered while the static
 * enabled flag is off. Handlers are attached in SetUp and removed in TearDown, so each test starts
 * with the same subscribers.
 */
using System.Collections.Generic;
using NUnit.Framework;
using Peltetec.FTIR.FTIRPresentation;

namespace FTIRPresentation.Tests
{
    /// <summary>The pages' shared mediator: who hears a change, and when nothing is heard.</summary>
    [TestFixture]
    public class PresenterMediatorTests
    {
        /// <summary>
        /// Plays a second page, recording each value it is sent.
        /// </summary>
        private class Listener
        {
            public readonly List<string> Resolutions = new List<string>();
            public readonly List<bool> DualAdc = new List<bool>();
            public void OnResolution(string value) { Resolutions.Add(value); }
            public void OnDualAdc(bool value) { DualAdc.Add(value); }
        }

        /// <summary>
        /// The fixture itself plays the page that raises changes, through OwnResolution.
        /// </summary>
        private readonly PresenterMediator _mediator = PresenterMediator.Create();
        private readonly List<string> _ownResolutions = new List<string>();
        private Listener _other;

        private void OwnResolution(string value) { _ownResolutions.Add(value); }

        [SetUp]
        public void SetUp()
        {
            // enabled is static and shared by every mediator, so it is reset before and after each
            // test, in case a test fails while it is off.
            PresenterMediator.enabled = true;
            _other = new Listener();
            _ownResolutions.Clear();
            _mediator.OnResolutionChanged += _other.OnResolution;
            // The fixture raises the changes itself, so this handler is expected never to run.
            _mediator.OnResolutionChanged += OwnResolution;
            _mediator.OnDualADCChanged += _other.OnDualAdc;
        }

        [TearDown]
        public void TearDown()
        {
            // Handlers are removed so they do not pile up on the mediator across tests.
            _mediator.OnResolutionChanged -= _other.OnResolution;
            _mediator.OnResolutionChanged -= OwnResolution;
            _mediator.OnDualADCChanged -= _other.OnDualAdc;
            PresenterMediator.enabled = true;
        }

        [Test]
        public void ChangeReachesOtherPagesOnlyOnceAndNotTheFiringPage()
        {
            _mediator.ResolutionChanged("0.5");
            // The second "0.5" is a repeat and is expected to be dropped: only "0.5" and "16"
            // reach the other page.
            _mediator.ResolutionChanged("0.5");
            _mediator.ResolutionChanged("16");

            CollectionAssert.AreEqual(new[] { "0.5", "16" }, _other.Resolutions);
            CollectionAssert.IsEmpty(_ownResolutions);
        }

        [Test]
        public void NothingIsHeardWhileTheMediatorIsDisabled()
        {
            _mediator.DualADCChanged(true);
            PresenterMediator.enabled = false;
            // A change made while disabled is lost, not queued, so re-enabling delivers only the
            // later false.
            _mediator.DualADCChanged(false);
            PresenterMediator.enabled = true;
            _mediator.DualADCChanged(false);

            CollectionAssert.AreEqual(new[] { true, false }, _other.DualAdc);
        }
    }
}
