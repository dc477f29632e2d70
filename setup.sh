#!/usr/bin/env bash
# The suite's setup step: starts the services the programs and tests use on this machine
# (RabbitMQ for the queues, PostgreSQL behind the SQL Server stand-in) and writes the settings
# they read. Safe to run again. Used by .ci/run and by the README's start commands.
set -euo pipefail
cd "$(dirname "$0")"

# --- Queues: System.Messaging on Mono goes to RabbitMQ (MONO_MESSAGING_PROVIDER=rabbitmq).
if ! rabbitmqctl status >/dev/null 2>&1; then
  (rabbitmq-server > /tmp/rabbitmq.log 2>&1 &)
  rabbitmqctl await_startup >/dev/null 2>&1 || { sleep 5; rabbitmqctl await_startup; }
fi

# --- Log files of 020 Engine.AddLog (026 App.config, section JalrevikConfigurations/ServicesBAM).
mkdir -p /var/log/jalrevik
